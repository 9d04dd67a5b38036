// Stand-in for Microsoft.Azure.Devices.Client.DeviceClient: a device of the local hub folder (LocalHub.cs).
// Cloud-to-device messages come from the device's inbox folder, events and upload outcomes are written there,
// the twin is twin.json, and file uploads get a write SAS of Azure Storage (the azurite emulator on this machine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Azure.Devices.Client.Transport;
using Microsoft.Azure.Devices.Shared;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Newtonsoft.Json.Linq;

namespace Microsoft.Azure.Devices.Client
{
    public class DeviceClient : IDisposable
    {
        static readonly TimeSpan PollInterval = TimeSpan.FromMilliseconds(250);

        readonly LocalHub _hub;
        readonly string _deviceId;
        readonly string _key;
        readonly ClientOptions _options;
        readonly HashSet<string> _delivered = new HashSet<string>();
        ConnectionStatusChangesHandler _statusHandler;
        ReceiveMessageCallback _receiveHandler;
        object _receiveContext;
        DesiredPropertyUpdateCallback _desiredHandler;
        object _desiredContext;
        long _desiredVersionSeen;
        CancellationTokenSource _polling;

        DeviceClient(LocalHub hub, string deviceId, string key, ClientOptions options)
        {
            _hub = hub;
            _deviceId = deviceId;
            _key = key;
            _options = options ?? new ClientOptions();
        }

        /// <summary>
        /// Parses HostName, DeviceId and SharedAccessKey; a string without them throws FormatException.
        /// </summary>
        public static DeviceClient CreateFromConnectionString(string connectionString, TransportType transportType, ClientOptions options = default)
        {
            var parts = (connectionString ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                                                .Select(part => part.Split(new[] { '=' }, 2))
                                                .Where(pair => pair.Length == 2)
                                                .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim(), StringComparer.OrdinalIgnoreCase);
            foreach (var name in new[] { "HostName", "DeviceId", "SharedAccessKey" })
            {
                if (!parts.TryGetValue(name, out var value) || value.Length == 0)
                {
                    throw new FormatException($"The connection string has no {name}.");
                }
            }
            return new DeviceClient(LocalHub.FromSettings(), parts["DeviceId"], parts["SharedAccessKey"], options);
        }

        public void SetConnectionStatusChangesHandler(ConnectionStatusChangesHandler statusChangesHandler)
        {
            _statusHandler = statusChangesHandler;
        }

        public Task SetReceiveMessageHandlerAsync(ReceiveMessageCallback messageHandler, object userContext, CancellationToken cancellationToken = default)
        {
            _receiveHandler = messageHandler;
            _receiveContext = userContext;
            return Task.CompletedTask;
        }

        public Task SetDesiredPropertyUpdateCallbackAsync(DesiredPropertyUpdateCallback callback, object userContext, CancellationToken cancellationToken = default)
        {
            _desiredHandler = callback;
            _desiredContext = userContext;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Connected for a registered, enabled device with the right key; else Disconnected with the reason.
        /// </summary>
        public Task OpenAsync(CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var device = _hub.ReadDevice(_deviceId);
            // In this stub, a missing device, a wrong key or a disabled device only reports
            // Disconnected to the status handler and returns normally, whereas the real
            // DeviceClient.OpenAsync fails with an exception.
            if (device == null || device.Value<string>("key") != _key)
            {
                _statusHandler?.Invoke(ConnectionStatus.Disconnected, ConnectionStatusChangeReason.Bad_Credential);
                return Task.CompletedTask;
            }
            if (device.Value<string>("status") == "disabled")
            {
                _statusHandler?.Invoke(ConnectionStatus.Disconnected, ConnectionStatusChangeReason.Device_Disabled);
                return Task.CompletedTask;
            }

            _desiredVersionSeen = _hub.ReadTwin(_deviceId).Desired.Version;
            _polling = new CancellationTokenSource();
            var token = _polling.Token;
            Task.Run(() => PollAsync(token));
            _statusHandler?.Invoke(ConnectionStatus.Connected, ConnectionStatusChangeReason.Connection_Ok);
            return Task.CompletedTask;
        }

        public Task CloseAsync(CancellationToken cancellationToken = default)
        {
            StopPolling();
            _statusHandler?.Invoke(ConnectionStatus.Disabled, ConnectionStatusChangeReason.Client_Close);
            return Task.CompletedTask;
        }

        public Task<Twin> GetTwinAsync(CancellationToken cancellationToken = default)
        {
            var twin = _hub.ReadTwin(_deviceId);
            return Task.FromResult(new Twin(new TwinProperties { Desired = twin.Desired, Reported = twin.Reported }));
        }

        /// <summary>
        /// Merges the properties into the reported ones and raises the reported version by one.
        /// </summary>
        public Task UpdateReportedPropertiesAsync(TwinCollection reportedProperties, CancellationToken cancellationToken = default)
        {
            _hub.UpdateTwin(_deviceId, twin =>
            {
                var reported = (JObject)twin["reported"];
                foreach (var property in reportedProperties.Json.Properties())
                {
                    // A property set to null is stored as null here, whereas IoT Hub removes a
                    // reported property that is set to null.
                    reported[property.Name] = property.Value;
                }
                reported["$version"] = reported.Value<long>("$version") + 1;
            });
            return Task.CompletedTask;
        }

        public Task SendEventAsync(Message message, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(message.MessageId) && _options.SdkAssignsMessageId == SdkAssignsMessageId.WhenUnset)
            {
                message.MessageId = Guid.NewGuid().ToString();
            }
            _hub.WriteEvent(_deviceId, message);
            return Task.CompletedTask;
        }

        public Task CompleteAsync(Message message)
        {
            if (message.LockToken != null && File.Exists(message.LockToken))
            {
                File.Delete(message.LockToken);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// A write SAS for blob "deviceId/blobName" in the hub's upload container.
        /// </summary>
        public async Task<FileUploadSasUriResponse> GetFileUploadSasUriAsync(FileUploadSasUriRequest request, CancellationToken cancellationToken = default)
        {
            var container = CloudStorageAccount.Parse(_hub.StorageConnectionString).CreateCloudBlobClient().GetContainerReference(LocalHub.UploadContainer);
            await container.CreateIfNotExistsAsync();
            var blob = container.GetBlockBlobReference(_deviceId + "/" + request.BlobName);
            var sas = blob.GetSharedAccessSignature(new SharedAccessBlobPolicy
            {
                Permissions = SharedAccessBlobPermissions.Create | SharedAccessBlobPermissions.Write,
                SharedAccessExpiryTime = DateTimeOffset.UtcNow.AddHours(1)
            });
            var response = new FileUploadSasUriResponse { CorrelationId = Guid.NewGuid().ToString(), BlobUri = new Uri(blob.Uri + sas) };
            _hub.WriteUpload(_deviceId, response.CorrelationId, new JObject { ["blobName"] = blob.Name, ["status"] = "pending" });
            return response;
        }

        public Task CompleteFileUploadAsync(FileUploadCompletionNotification notification, CancellationToken cancellationToken = default)
        {
            _hub.WriteUpload(_deviceId, notification.CorrelationId, upload =>
            {
                upload["status"] = notification.IsSuccess ? "succeeded" : "failed";
                upload["statusCode"] = notification.StatusCode;
                upload["statusDescription"] = notification.StatusDescription;
            });
            return Task.CompletedTask;
        }

        public void Dispose()
        {
            StopPolling();
        }

        void StopPolling()
        {
            _polling?.Cancel();
            _polling = null;
        }

        /// <summary>
        /// Hands inbox messages to the receive handler one at a time, oldest first, and desired-property
        /// changes to the desired-property callback.
        /// </summary>
        async Task PollAsync(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    foreach (var path in _hub.InboxFiles(_deviceId))
                    {
                        // In this stub a path is handed over at most once per client, even if
                        // CompleteAsync is never called, whereas IoT Hub delivers an uncompleted
                        // message again after its lock times out.
                        if (token.IsCancellationRequested || _receiveHandler == null || !_delivered.Add(path))
                        {
                            continue;
                        }
                        var message = _hub.ReadMessage(path);
                        if (message != null)
                        {
                            await _receiveHandler(message, _receiveContext);
                        }
                    }

                    var desired = _hub.ReadTwin(_deviceId).Desired;
                    if (desired.Version > _desiredVersionSeen && _desiredHandler != null && !token.IsCancellationRequested)
                    {
                        _desiredVersionSeen = desired.Version;
                        // The whole desired collection is passed here, whereas the real callback
                        // gets only the patch of changed properties.
                        await _desiredHandler(desired, _desiredContext);
                    }
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine("Local hub: " + e.Message);
                }

                try
                {
                    await Task.Delay(PollInterval, token);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }
    }
}
