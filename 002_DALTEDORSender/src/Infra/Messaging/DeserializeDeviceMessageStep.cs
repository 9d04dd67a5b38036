/*
 * Pipeline step that deserializes the context's streamable message into its DeviceMessage with the
 * injected serializer, then continues the pipeline.
 */
using System;

namespace DALTEDOR.Sender.Infra.Messaging
{
    public class DeserializeDeviceMessageStep : IDeviceMessagePipelineStep
    {
        public DeserializeDeviceMessageStep(IDeviceMessageSerializer serializer)
        {
            Serializer = serializer;
        }

        protected IDeviceMessageSerializer Serializer { get; }

        public void Process(IDeviceMessageContext context, Action next)
        {
            context.DeviceMessage = Serializer.Deserialize(context.StreamableDeviceMessage);
            // Reached only if deserialization returns; an exception stops all later steps.
            next();
        }
    }
}
