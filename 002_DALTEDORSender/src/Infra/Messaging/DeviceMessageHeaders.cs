/*
 * Header key constants: the rbs2- keys carry message id, type and content type, alongside a
 * "$type" key.
 */
namespace DALTEDOR.Sender.Infra.Messaging
{
    public static class DeviceMessageHeaders
    {
        public const string Type = "$type";
        public const string RebusMessageId = "rbs2-msg-id";
        public const string RebusMessageType = "rbs2-msg-type";
        public const string RebusContentType = "rbs2-content-type";
    }
}
