/*
 * A pipeline step that turns a device message body into a list of deferred handler calls and
 * stores them on the context before calling the next step. Reflection closes
 * DefineDispatchedHandlers over the body's runtime type, so the activator resolves handlers for
 * the concrete message type rather than for object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DALTEDOR.Sender.Infra.Messaging
{
    public class CreateDeviceMessageHandlersStep : IDeviceMessagePipelineStep
    {
        public CreateDeviceMessageHandlersStep(IDeviceMessageHandlerActivator handlerActivator)
        {
            HandlerActivator = handlerActivator;
        }

        protected IDeviceMessageHandlerActivator HandlerActivator { get; }

        public void Process(IDeviceMessageContext context, Action next)
        {
            // A null body makes GetType throw, so next() is not reached.
            context.DispatchingMessageHandlers = GetDispatchedHandlers(context.DeviceMessage.Body);
            next();
        }

        public IEnumerable<Action> GetDispatchedHandlers(object message)
        {
            return AssignDispatchedHandlers(message.GetType()).Invoke(this, new[] { message }) as IEnumerable<Action>;
        }

        private MethodInfo AssignDispatchedHandlers(Type messageType)
        {
            // Looked up by name as a public instance method. Renaming DefineDispatchedHandlers or
            // changing its visibility makes GetMethod return null and the step fail at run time.
            return GetType().GetMethod("DefineDispatchedHandlers", BindingFlags.Instance | BindingFlags.Public)
                            .MakeGenericMethod(messageType);
        }

        public IEnumerable<Action> DefineDispatchedHandlers<TMessage>(TMessage message)
        {
            // Select is lazy, so each Action wrapper is created only as the list is enumerated,
            // and each handler runs only when its Action is invoked.
            return HandlerActivator.GetHandlers(message).Select(x => new Action(() => x.Handle(message)));
        }
    }
}
