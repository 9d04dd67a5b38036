// Stand-in for the Azure IoT device SDK (Microsoft.Azure.Devices.Client), which the registry does not serve.
// Only the types and members Sender XC calls; the hub behind them is a folder on this machine (LocalHub.cs).
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Azure.Devices.Client
{
    public enum TransportType
    {
        Http1,
        Mqtt_WebSocket_Only,
        Mqtt_Tcp_Only
    }

    public enum ConnectionStatus
    {
        Disconnected,
        Connected,
        Disconnected_Retrying,
        Disabled
    }

    public enum ConnectionStatusChangeReason
    {
        Connection_Ok,
        Device_Disabled,
        Bad_Credential,
        Retry_Expired,
        Communication_Error,
        Client_Close
    }

    public enum SdkAssignsMessageId
    {
        Never,
        WhenUnset
    }

    public class ClientOptions
    {
        public SdkAssignsMessageId SdkAssignsMessageId { get; set; }
        public TimeSpan SasTokenTimeToLive { get; set; }
    }

    public delegate void ConnectionStatusChangesHandler(ConnectionStatus status, ConnectionStatusChangeReason reason);

    public delegate System.Threading.Tasks.Task ReceiveMessageCallback(Message message, object userContext);

    public class Message : IDisposable
    {
        readonly byte[] _body;

        public Message(byte[] byteArray)
        {
            // A null array gives an empty body here, while the SDK throws ArgumentNullException.
            _body = byteArray ?? new byte[0];
        }

        public string MessageId { get; set; }
        public string CorrelationId { get; set; }
        public string ContentType { get; set; }
        public string ContentEncoding { get; set; }
        public IDictionary<string, string> Properties { get; } = new Dictionary<string, string>();

        /// <summary>The inbox file the message came from; CompleteAsync removes it.</summary>
        internal string LockToken { get; set; }

        /// <summary>
        /// Each call gives a fresh stream over the same bytes, so the body can be read again, while
        /// the SDK throws InvalidOperationException on a second read.
        /// </summary>
        public Stream GetBodyStream() => new MemoryStream(_body, false);

        internal byte[] GetBytes() => _body;

        public void Dispose()
        {
        }
    }
}

namespace Microsoft.Azure.Devices.Client.Exceptions
{
    public class IotHubException : Exception
    {
        public IotHubException(string message) : base(message)
        {
        }
    }

    public class UnauthorizedException : IotHubException
    {
        public UnauthorizedException(string message) : base(message)
        {
        }
    }

    public class QuotaExceededException : IotHubException
    {
        public QuotaExceededException(string message) : base(message)
        {
        }
    }

    public class IotHubThrottledException : IotHubException
    {
        public IotHubThrottledException(string message) : base(message)
        {
        }
    }

    public class ServerBusyException : IotHubException
    {
        public ServerBusyException(string message) : base(message)
        {
        }
    }

    public class DeviceMessageLockLostException : IotHubException
    {
        public DeviceMessageLockLostException(string message) : base(message)
        {
        }
    }
}

namespace Microsoft.Azure.Devices.Client.Transport
{
    public class FileUploadSasUriRequest
    {
        public string BlobName { get; set; }
    }

    public class FileUploadSasUriResponse
    {
        public string CorrelationId { get; set; }
        internal Uri BlobUri { get; set; }

        /// <summary>
        /// Gives the stored BlobUri, while the SDK builds the URI from the response's host,
        /// container, blob name and SAS token.
        /// </summary>
        public Uri GetBlobUri() => BlobUri;
    }

    public class FileUploadCompletionNotification
    {
        public string CorrelationId { get; set; }
        public bool IsSuccess { get; set; }
        public int StatusCode { get; set; }
        public string StatusDescription { get; set; }
    }
}
