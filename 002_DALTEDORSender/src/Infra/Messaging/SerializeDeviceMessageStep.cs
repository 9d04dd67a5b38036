/*
 * A pipeline step that serializes the context's device message into its streamable form and then
 * calls the next step, so every later step sees the streamable message.
 */
using System;

namespace DALTEDOR.Sender.Infra.Messaging
{
    public class SerializeDeviceMessageStep : IDeviceMessagePipelineStep
    {
        public SerializeDeviceMessageStep(IDeviceMessageSerializer serializer)
        {
            Serializer = serializer;
        }

        protected IDeviceMessageSerializer Serializer { get; }

        public void Process(IDeviceMessageContext context, Action next)
        {
            context.StreamableDeviceMessage = Serializer.Serialize(context.DeviceMessage);
            next();
        }
    }
}
