/*
 * Keeps a list of message handlers registered through chained Handle calls and returns the ones
 * for a given message type. Both Handle overloads wrap their argument in the private Handler,
 * which calls a delegate, so an interface handler and an inline action are stored the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALTEDOR.Sender.Infra.Messaging
{
    public class DefaultDeviceMessageHandlerActivator : IDeviceMessageHandlerActivator
    {
        private readonly List<object> _handlerInstances = new List<object>();

        public IEnumerable<IDeviceMessageHandler<TMessage>> GetHandlers<TMessage>(TMessage message)
        {
            // The message argument is not used, and only TMessage selects handlers. ToArray copies
            // the matches, so registrations made later do not change a set already returned.
            return _handlerInstances
                .OfType<IDeviceMessageHandler<TMessage>>()
                .ToArray();
        }

        public DefaultDeviceMessageHandlerActivator Handle<TMessage>(IDeviceMessageHandler<TMessage> handler)
        {
            // Only the handler's Handle method is kept, as a delegate, and not the handler object
            // itself.
            _handlerInstances.Add(new Handler<TMessage>(handler.Handle));
            return this;
        }

        public DefaultDeviceMessageHandlerActivator Handle<TMessage>(Action<TMessage> inline)
        {
            _handlerInstances.Add(new Handler<TMessage>(inline));
            return this;
        }

        private class Handler<TMessage> : IDeviceMessageHandler<TMessage>
        {
            public Handler(Action<TMessage> innerHandler)
            {
                InnerHandler = innerHandler;
            }

            protected Action<TMessage> InnerHandler { get; }

            public void Handle(TMessage message)
            {
                InnerHandler(message);
            }
        }
    }
}
