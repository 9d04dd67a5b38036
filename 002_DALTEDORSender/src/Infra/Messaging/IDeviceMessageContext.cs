/*
 * Carries one message through processing: its streamable form, the deserialized DeviceMessage and
 * the handler actions to dispatch.
 */
using System;
using System.Collections.Generic;

namespace DALTEDOR.Sender.Infra.Messaging
{
    public interface IDeviceMessageContext
    {
        StreamableDeviceMessage StreamableDeviceMessage { get; set; }
        DeviceMessage DeviceMessage { get; set; }
        IEnumerable<Action> DispatchingMessageHandlers { get; set; }
    }
}
