/*
 * Handler registered for SetDevicePropertiesCommand; its Handle body is empty, so receiving the
 * command changes nothing.
 */
using System;
using DALTEDOR.Sender.Infra.Messaging;
using Sender.Contracts.Commands;

namespace DALTEDOR.Sender.Domain.Messaging
{
    public class SetDevicePropertiesCommandHandler : IDeviceMessageHandler<SetDevicePropertiesCommand>
    {
        private Action Callback;

        /// <summary>
        /// The callback is optional and defaults to null.
        /// </summary>
        public SetDevicePropertiesCommandHandler(Action callback = null)
        {
            Callback = callback;
        }

        public void Handle(SetDevicePropertiesCommand message)
        {
        }
    }
}
