/*
 * Converts between DeviceMessage and its streamable form, in both directions.
 */
namespace DALTEDOR.Sender.Infra.Messaging
{
    public interface IDeviceMessageSerializer
    {
        DeviceMessage Deserialize(StreamableDeviceMessage message);
        StreamableDeviceMessage Serialize(DeviceMessage message);
    }
}
