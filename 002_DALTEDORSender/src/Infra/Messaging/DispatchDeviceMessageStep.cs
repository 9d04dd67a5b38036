/*
 * Pipeline step that runs every handler action in the context, in order, then continues the chain.
 */
using System;
using System.Linq;

namespace DALTEDOR.Sender.Infra.Messaging
{
    public class DispatchDeviceMessageStep : IDeviceMessagePipelineStep
    {
        public void Process(IDeviceMessageContext context, Action next)
        {
            var handlers = context.DispatchingMessageHandlers;

            // A null or empty handler list throws; the error text reads DeviceMessage.Body, so an
            // earlier step must have set DeviceMessage.
            if (handlers == null || !handlers.Any())
            {
                throw new InvalidOperationException($"Failure no message handlers [message type: {context.DeviceMessage.Body.GetType()}]");
            }

            foreach (var handler in handlers)
            {
                handler();
            }

            next();
        }
    }
}
