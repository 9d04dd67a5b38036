/*
 * An event pairing a device identifier with a feedback identifier. Both strings are set once by
 * the constructor and never changed.
 */
namespace Sender.Contracts.Events
{
    public class DistributeEnvelopeTransmissionFeedback
    {
        public DistributeEnvelopeTransmissionFeedback(string deviceId, string feedBackId)
        {
            DeviceId = deviceId;
            FeedBackId = feedBackId;
        }

        public string DeviceId { get; }
        public string FeedBackId { get; }
    }
}
