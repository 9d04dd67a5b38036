/*
 * Supplies the handlers for a given message as an enumerable, which allows zero or more of them.
 */
using System.Collections.Generic;

namespace DALTEDOR.Sender.Infra.Messaging
{
    public interface IDeviceMessageHandlerActivator
    {
        IEnumerable<IDeviceMessageHandler<TMessage>> GetHandlers<TMessage>(TMessage message);
    }
}
