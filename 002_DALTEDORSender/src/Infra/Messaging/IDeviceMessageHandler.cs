/*
 * A non-generic marker plus a contravariant generic contract whose Handle processes one TMessage.
 */
namespace DALTEDOR.Sender.Infra.Messaging
{
    public interface IDeviceMessageHandler
    {
    }

    public interface IDeviceMessageHandler<in TMessage> : IDeviceMessageHandler
    {
        void Handle(TMessage message);
    }
}
