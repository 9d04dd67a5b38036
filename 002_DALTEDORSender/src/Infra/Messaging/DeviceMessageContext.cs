/*
 * Shared state handed from step to step: the incoming streamable message, its deserialized form
 * and the handler actions to dispatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALTEDOR.Sender.Infra.Messaging
{
    public class DeviceMessageContext : IDeviceMessageContext
    {
        public StreamableDeviceMessage StreamableDeviceMessage { get; set; }

        public DeviceMessage DeviceMessage { get; set; }

        public IEnumerable<Action> DispatchingMessageHandlers { get; set; } = Enumerable.Empty<Action>();
    }
}
