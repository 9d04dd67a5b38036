/*
 * One pipeline stage; it receives the shared context and a next action that continues the chain.
 */
using System;

namespace DALTEDOR.Sender.Infra.Messaging
{
    public interface IDeviceMessagePipelineStep
    {
        void Process(IDeviceMessageContext context, Action next);
    }
}
