using Microsoft.Azure.Devices.Client;
using Microsoft.Azure.Devices.Client.Exceptions;
using Microsoft.Azure.Devices.Client.Transport;
using Microsoft.Azure.Devices.Shared;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Polly;
using Polly.Contrib.WaitAndRetry;
using DALTEDOR.Sender.Domain;
using DALTEDOR.Sender.Properties;
using Sender.Contracts.Commands;
using Sender.Contracts.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace DALTEDOR.Sender.Infra.Messaging
{
    /// <summary>
    /// A class that manages interefacing with the device client, including sending of messages to the IoT hub,
    /// receiving commands, reporting of twin properties, and initialization and health monitoring of the client.
    /// </summary>
    internal class DeviceClientWrapper : IDisposable
    {
        public delegate void EventHandlerForOnIoTHubDisconnectedDelegate(ConnectionStatusChangeReason reason);

        /// <summary>
        /// Jittered backoff with a median first delay of 3 seconds and at most five retries. With
        /// fastFirst false, even the first retry waits.
        /// </summary>
        static readonly IEnumerable<TimeSpan> Delay = Backoff.DecorrelatedJitterBackoffV2(medianFirstRetryDelay: TimeSpan.FromSeconds(3), retryCount: 5, fastFirst: false);

        /// <summary>
        /// Poll interval while UploadFileAsync waits for a connection, and the extra pause before
        /// each upload over HTTP.
        /// </summary>
        static readonly TimeSpan SleepDuration = TimeSpan.FromSeconds(15);

        /// <summary>
        /// Static because the client and connection status it guards are static and shared by every
        /// wrapper instance.
        /// </summary>
        static readonly SemaphoreSlim InitSemaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// WhenUnset keeps message IDs set here, such as on feedback messages, and fills in the
        /// rest. Tokens built from the connection string live 120 minutes.
        /// </summary>
        static readonly ClientOptions ClientOptions = new ClientOptions()
        {
            SdkAssignsMessageId = SdkAssignsMessageId.WhenUnset,
            SasTokenTimeToLive = TimeSpan.FromMinutes(120)
        };

        IAsyncPolicy _retryPolicy;

        const string ApplicationJson = "application/json";

        readonly string _deviceConnectionString;
        readonly TransportType _transportType;
        readonly ILogger _logger;
        /// <summary>
        /// Static, so every instance shares one status and one client. Volatile, so SDK callback
        /// threads read the latest value.
        /// </summary>
        static volatile ConnectionStatus _connectionStatus = ConnectionStatus.Disconnected;
        static volatile DeviceClient _deviceClient;
        /// <summary>
        /// Shared by all instances and overwritten by every constructor from the persisted
        /// settings.
        /// </summary>
        static long _localDesiredPropertyVersion = 1;
        readonly CancellationTokenSource _appCancellation;

        // for messages from device
        readonly DeviceMessagePipeline _deviceMessagePipeline;

        /// <summary>
        /// Event raised when the connection to the IoT Hub cannot be made; for example, when credentials
        /// have expired. This is an unrecoverable exception because the client will not try to recover itself.
        /// </summary>
        public event EventHandlerForOnIoTHubDisconnectedDelegate OnConnectionUnrecoverable;

        /// <summary>
        /// Polly onRetry callback; it logs the attempt with the operation key from the Context
        /// passed to ExecuteAsync.
        /// </summary>
        void OnRetry(Exception e, TimeSpan timespan, int retryCount, Context context)
        {
            _logger.LogInformation("[{correlationId}] Retry #{retryCount} of {operationKey}, due to {exception}.", context.CorrelationId, retryCount, context.OperationKey, e.Message);
        }

        /// <summary>
        /// Built lazily per instance. Only quota, throttling and server-busy errors are retried;
        /// any other exception, or the sixth failed attempt, propagates to the caller.
        /// </summary>
        private IAsyncPolicy UploadFileRetryPolicy => _retryPolicy ??= Policy.Handle<QuotaExceededException>()
                                                                             .Or<IotHubThrottledException>()
                                                                             .Or<ServerBusyException>()
                                                                             .WaitAndRetryAsync(Delay, OnRetry)
                                                                             .WithPolicyKey("UploadFileAsyncRetryPolicy");
        /// <summary>
        /// Serializes C2D handling so the pipeline runs one message at a time, even when the SDK
        /// invokes the handler again before the previous call finishes.
        /// </summary>
        readonly SemaphoreSlim _processMessageSemaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceClientWrapper"/> class.
        /// </summary>
        public DeviceClientWrapper(string deviceConnectionString, DeviceMessagePipeline deviceMessagePipeline, TransportType transportType, ILogger logger, CancellationTokenSource cancellationTokenSource)
        {
            _appCancellation = cancellationTokenSource;
            _deviceMessagePipeline = deviceMessagePipeline;
            _logger = logger;
            // Restores the last applied desired-property version so a restart does not re-apply
            // the same twin update.
            _localDesiredPropertyVersion = Globals.deviceSettings.LocalTwinDesiredPropertyVersion;

            // Null or empty connection strings are rejected before any client is created.
            if (string.IsNullOrEmpty(deviceConnectionString))
            {
                throw new ArgumentException("A connection string must be provided.", nameof(deviceConnectionString));
            }
            _deviceConnectionString = deviceConnectionString;
            _transportType = transportType;

            _logger.LogInformation($"Using {_transportType} transport.");
        }

        /// <summary>
        /// Returns true if the device is connected to the cloud.
        /// </summary>
        public bool IsDeviceConnected => _connectionStatus == ConnectionStatus.Connected;

        /// <summary>
        /// Initializes the device client instance. This both instantiates <see cref="DeviceClient"/> and opens
        /// the connection to load up the callbacks and handlers.
        /// </summary>
        /// <returns>Task.</returns>
        public async Task InitializeAndSetupClientAsync(CancellationToken cancellationToken)
        {
            // Double-checked: the unlocked test skips the semaphore when no rebuild is needed. The
            // re-test inside stops two waiting callers from each building a client.
            if (ShouldClientBeInitialized(_connectionStatus))
            {
                await InitSemaphore.WaitAsync(cancellationToken);
                try
                {
                    if (ShouldClientBeInitialized(_connectionStatus))
                    {
                        _logger.LogDebug($"Attempting to initialize the client instance, current status={_connectionStatus}");

                        // The old instance is closed and disposed before being replaced. Close
                        // failures other than UnauthorizedException propagate out of this method.
                        if (_deviceClient != null)
                        {
                            try
                            {
                                await _deviceClient.CloseAsync(cancellationToken);
                            }
                            catch (UnauthorizedException)
                            {
                                /*
                                 * If close throws UnauthorizedException, then the token has expired and so the client must 
                                 * be re-initialized before any other action. An unauthorized code indicates the token that
                                 * was used to open this connection has expired. The device should obtain a new token and 
                                 * then re-open the connection.
                                 * 
                                 * In this case, however, DISPOSE() has also been called, which means this DeviceClient
                                 * instance cannot be used to subsequently re-open the connection. The DeviceClient instance,
                                 * then, MUST be replaced, so this is what is done here....
                                 */
                            }
                            _deviceClient.Dispose();
                        }

                        _deviceClient = DeviceClient.CreateFromConnectionString(_deviceConnectionString, _transportType, ClientOptions);

                        // Registered before OpenAsync so the first transition to Connected reaches
                        // the handler, which then fetches the twin.
                        _deviceClient.SetConnectionStatusChangesHandler(ConnectionStatusChangeHandlerAsync);

                        // The client is passed as user context, but the handler uses the static
                        // _deviceClient instead. The subscription call uses the app token, not the
                        // caller's.
                        await _deviceClient.SetReceiveMessageHandlerAsync(OnC2dMessageReceivedAsync, _deviceClient, _appCancellation.Token);
                        _logger.LogDebug($"Initialized the client instance.");

                        await _deviceClient.OpenAsync(cancellationToken);
                        _logger.LogDebug($"The client instance has been opened.");
                    }
                }
                finally
                {
                    InitSemaphore.Release();
                }

                // Runs outside the lock for every caller that passed the first check.
                // Desired-property changes then arrive in HandleTwinUpdateNotificationsAsync with
                // a null user context. HTTP has no twin, so nothing is subscribed there.
                if (_transportType != TransportType.Http1)
                {
                    await _deviceClient.SetDesiredPropertyUpdateCallbackAsync(HandleTwinUpdateNotificationsAsync, null, cancellationToken);
                    _logger.LogDebug($"The client has subscribed to desired property update notifications.");
                }
            }
        }

        /// <summary>
        /// async void because the SDK handler returns void, so exceptions thrown after an await are
        /// not returned to the SDK. The status is stored first so IsDeviceConnected and
        /// ShouldClientBeInitialized see it before any branch runs.
        /// </summary>
        async void ConnectionStatusChangeHandlerAsync(ConnectionStatus status, ConnectionStatusChangeReason reason)
        {
            _logger.LogDebug($"Connection status changed: status={status}, reason={reason}");
            _connectionStatus = status;

            switch (status)
            {
                case ConnectionStatus.Connected:
                    {
                        _logger.LogDebug($"### The DeviceClient is CONNECTED; all operations will be carried out as normal.");
                        // On every connect or reconnect, compares the hub twin with the local
                        // versions and reports when they differ. A failure is logged; the next
                        // connect tries again.
                        try
                        {
                            await OnConnected();
                        }
                        catch (Exception ex)
                        {
                            _logger.LogError(0, ex, "Could not read or report the twin after connecting");
                        }
                        break;
                    }

                case ConnectionStatus.Disconnected_Retrying:
                    {
                        _logger.LogDebug($"### The DeviceClient is retrying based on the retry policy. Do NOT close or open the DeviceClient instance.");
                        OnDisconnected();
                        break;
                    }

                // ShouldClientBeInitialized accepts Disabled, so the next
                // InitializeAndSetupClientAsync call rebuilds the client.
                case ConnectionStatus.Disabled:
                    {
                        /*
                         * This case occurs when the device client gets a close/dispose call from the user.
                        */
                        _logger.LogDebug($"### The DeviceClient has been closed gracefully.\nIf you want to perform more operations on the device client, you should dispose (DisposeAsync()) and then open (OpenAsync()) the client.");
                        OnDisconnected();
                        break;
                    }

                case ConnectionStatus.Disconnected:
                    {
                        OnDisconnected();

                        switch (reason)
                        {
                            // Credential and device-state failures are not retried here;
                            // subscribers to OnConnectionUnrecoverable decide what happens next.
                            case ConnectionStatusChangeReason.Bad_Credential:
                                {
                                    _logger.LogWarning($"### The supplied credentials are invalid. Update the parameters and run again.");
                                    OnConnectionUnrecoverable?.Invoke(reason);
                                    break;
                                }

                            case ConnectionStatusChangeReason.Device_Disabled:
                                {
                                    _logger.LogWarning($"### The device has been deleted or marked as disabled (on your hub instance).\nFix the device status in Azure and then create a new device client instance.");
                                    OnConnectionUnrecoverable?.Invoke(reason);
                                    break;
                                }

                            // The client is rebuilt at once. The status was already set to
                            // Disconnected above, which lets ShouldClientBeInitialized pass.
                            case ConnectionStatusChangeReason.Retry_Expired:
                                {
                                    /*
                                     * This case occurs when the device client operation retry expires. We recommend disposing and
                                     * re-opening the device client so you can attempt more operations. Do not retry automatically in a
                                     * checked nor too tight a loop; rather increase the retry interval incrementally with added jitter.
                                    */
                                    _logger.LogWarning($"### The DeviceClient has been disconnected because the retry policy expired.\nIf you want to perform more operations on the device client, you should dispose (DisposeAsync()) and then open (OpenAsync()) the client.");
                                    // Cancellation is swallowed; any other failure is logged.
                                    try
                                    {
                                        await InitializeAndSetupClientAsync(_appCancellation.Token);
                                    }
                                    catch (OperationCanceledException)
                                    {
                                        // ignore as this only happens when shutting down
                                    }
                                    catch (Exception ex)
                                    {
                                        _logger.LogError(0, ex, "Could not initialize the client again");
                                    }
                                    break;
                                }

                            case ConnectionStatusChangeReason.Communication_Error:
                                {
                                    /*
                                     * This case occurs when the device client is disconnected due to a non-retry-able exception.
                                    */
                                    _logger.LogWarning($"### The DeviceClient has been disconnected due to a non-retry-able exception. Inspect the exception for details.\nIf you want to perform more operations on the device client, you should dispose (DisposeAsync()) and then open (OpenAsync()) the client.");
                                    try
                                    {
                                        await InitializeAndSetupClientAsync(_appCancellation.Token);
                                    }
                                    catch (OperationCanceledException)
                                    {
                                        // ignore as this only happens when shutting down
                                    }
                                    catch (Exception ex)
                                    {
                                        _logger.LogError(0, ex, "Could not initialize the client again");
                                    }
                                    break;
                                }

                            // Any other disconnect reason is treated as unrecoverable.
                            default:
                                {
                                    _logger.LogError($"### This combination of ConnectionStatus and ConnectionStatusChangeReason is not expected, contact the client library team with logs.");
                                    OnConnectionUnrecoverable?.Invoke(reason);
                                    break;
                                }
                        }
                        break;
                    }

                // Other statuses are only logged; the status stored above still takes effect.
                default:
                    {
                        _logger.LogError($"### This combination of ConnectionStatus and ConnectionStatusChangeReason is not expected, contact the client library team with logs.");
                        break;
                    }
            }
        }

        async Task OnConnected()
        {
            /*
             * When the device moves into a DISCONNECTED state, it may also have missed C2D messages while it was
             * not connected, but as part of the sample design these messages will be ignored. You may want your
             * device client logic to also "catch-up" on the C2D messages it missed.
            */

            // First update any desired properties to match reported properties
            await GetTwinAndDetectChangesAsync(_appCancellation.Token);

            _logger.LogDebug($"The client has retrieved twin values after the connection status changes into CONNECTED.");
        }

        void OnDisconnected()
        {
        }

        async Task OnC2dMessageReceivedAsync(Message receivedMessage, object userContext)
        {
            var entered = false;
            try
            {
                // Waits on the app token. A cancellation at shutdown lands in the generic catch
                // below and is logged as an error.
                await _processMessageSemaphore.WaitAsync(_appCancellation.Token)
                                              .ConfigureAwait(false);
                entered = true;
                // Completion happens once, before processing. A failed completion is ignored so
                // the message is still processed.
                try
                {
                    if (receivedMessage != null)
                    {
                        /*
                         * Messages can be completed before or after processing; this sample completes messages before
                         * attempting to process them. This is important to do because messages can be processed out of
                         * order. That is, the SDK may call this callback handler multiple times without waiting for previous
                         * messages to be processed. Therefore, unconditionally completing messages ensures the SDK will not
                         * retain them in the remote queue for redelivery. This would eventually cause the device client to error
                         * out. As a result, messages could be missed.
                         */
                        await _deviceClient.CompleteAsync(receivedMessage);
                    }
                }
                catch
                {
                    //nothing to do here
                }

                // A null message is logged and dropped; the finally block still runs.
                if (receivedMessage == null)
                {
                    _logger.LogInformation("No message received.");
                    return;
                }

                _logger.LogInformation("Message " + receivedMessage.MessageId + " received.");

                // Captured before processing; it becomes the CorrelationId of the feedback
                // message.
                string iotMessageId = receivedMessage.MessageId;

                // The pipeline reads the body stream, and the message is disposed in the finally
                // block. Every step must therefore consume the stream within the synchronous
                // Process call.
                var streamableDeviceMessage = new StreamableDeviceMessage(receivedMessage.Properties, receivedMessage.GetBodyStream());

                // Read before the pipeline runs. A null type never matches below, so no feedback
                // is sent for it.
                var messageType = streamableDeviceMessage.GetTypeOrNull();

                var context = new DeviceMessageContext
                {
                    StreamableDeviceMessage = streamableDeviceMessage
                };

                // Synchronous. An exception here skips the feedback and is logged by the catch
                // below.
                _deviceMessagePipeline.Process(context);

                _logger.LogInformation("Completed message " + "'" + iotMessageId + "'" + ".");

                // Feedback goes only to transmission commands, and only after the pipeline
                // finished without throwing.
                if (messageType == typeof(DistributeEnvelopeTransmissionCommand))
                {
                    await SendTransmissionFeedback(iotMessageId, _appCancellation.Token);
                }
            }
            catch (DeviceMessageLockLostException)
            {
                _logger.LogWarning("Took too long to process and complete a C2D message; it will be redelivered.");
            }
            catch (Exception ex)
            {
                _logger.LogError(0, ex, "Exception during handling of received message");
            }
            finally
            {
                // Disposal comes after processing and feedback, which both rely on the message.
                receivedMessage?.Dispose();
                if (entered)
                {
                    _processMessageSemaphore.Release();
                }
            }
        }

        /// <summary>
        /// Get twin from local or from the agent.
        /// </summary>
        async Task GetTwinAndDetectChangesAsync(CancellationToken cancellationToken)
        {
            // Twin operations are not available over HTTP, so nothing is compared or reported on
            // that transport.
            if (_transportType == TransportType.Http1)
            {
                return;
            }

            var deviceTwin = await _deviceClient.GetTwinAsync(cancellationToken);
            _logger.LogInformation($"Device retrieving twin values: {deviceTwin.ToJson(Newtonsoft.Json.Formatting.None)}");

            TwinCollection desiredProperties = deviceTwin.Properties.Desired;
            long version = desiredProperties.Version;
            string senderBinaryVersion = null;
            string senderConfigVersion = null;

            // Both versions are read only when both are reported. Otherwise both stay null and
            // differ from any non-null current version, which forces a report.
            if (deviceTwin.Properties.Reported.Contains("SenderBinaryVersion") &&
                deviceTwin.Properties.Reported.Contains("SenderConfigVersion"))
            {
                senderBinaryVersion = deviceTwin.Properties.Reported["SenderBinaryVersion"];
                senderConfigVersion = deviceTwin.Properties.Reported["SenderConfigVersion"];
            }

            // Updates when the hub's desired version is newer than the persisted one, or when the
            // reported binary or config version is stale. Example: local 7 and hub 8 applies;
            // local 8 and hub 8 with matching versions does nothing.
            if (version > _localDesiredPropertyVersion ||
                senderBinaryVersion != VersionHelper.GetSenderBinaryVersion() ||
                senderConfigVersion != VersionHelper.GetCurrentConfigVersion())
            {
                // The cancellation token arrives as the unused user context; reporting uses the
                // app token.
                await HandleTwinUpdateNotificationsAsync(desiredProperties, cancellationToken);
            }
        }

        /// <summary>
        /// Called by the callback that listens for changes to the Twin's Desired properties;
        /// also called after connecting to retrieve the twin and test for pending updates.
        /// </summary>
        /// <param name="twinUpdateRequest">The collection of desired properties that were sent to the client.</param>
        /// <param name="userContext">Custom user context sent by user when the callback was registered.</param>
        /// <returns></returns>
        async Task HandleTwinUpdateNotificationsAsync(TwinCollection twinUpdateRequest, object userContext)
        {
            // Every desired property is echoed back as reported, plus the current binary and
            // config versions.
            var reportedProperties = new TwinCollection();
            _logger.LogInformation($"Twin property update requested: \n{twinUpdateRequest.ToJson(Newtonsoft.Json.Formatting.None)}");

            foreach (KeyValuePair<string, object> twinUpdate in twinUpdateRequest)
            {
                _logger.LogInformation($"Setting property {twinUpdate.Key} to {twinUpdate.Value}.");
                reportedProperties[twinUpdate.Key] = twinUpdate.Value;
            }

            reportedProperties["SenderBinaryVersion"] = VersionHelper.GetSenderBinaryVersion();
            reportedProperties["SenderConfigVersion"] = VersionHelper.GetCurrentConfigVersion();
            // The incoming version is taken as-is and persisted before reporting. A failed or
            // cancelled report is therefore not retried on reconnect unless the reported versions
            // are stale.
            _localDesiredPropertyVersion = twinUpdateRequest.Version;

            // Save setting value to stay in sync after a restart
            Globals.deviceSettings.LocalTwinDesiredPropertyVersion = _localDesiredPropertyVersion;
            Globals.deviceSettingsRepository.Save(Globals.deviceSettings);

            _logger.LogDebug($"The desired property version on local is currently {_localDesiredPropertyVersion}.");

            // Cancellation is swallowed at shutdown. Other failures propagate to the SDK callback
            // or to OnConnected.
            try
            {
                await _deviceClient.UpdateReportedPropertiesAsync(reportedProperties, _appCancellation.Token);
            }
            catch (OperationCanceledException)
            {
                // ignore as this only happens when shutting down
            }
        }

        async Task SendTransmissionFeedback(string iotmessageId, CancellationToken cancellationToken)
        {
            // Acknowledges one transmission command; the correlation ID ties it to the command's
            // message ID.
            var distributeEnvelopeTransmissionFeedback = new DistributeEnvelopeTransmissionFeedback(IotHelper.GetDeviceId(), iotmessageId);

            var messageString = JsonConvert.SerializeObject(distributeEnvelopeTransmissionFeedback);

            // Disposed when the method returns, after SendEventAsync has completed.
            using var feedbackMessage = new Message(Encoding.UTF8.GetBytes(messageString));

            // Generated here rather than by the SDK so the same ID appears in MessageId and in the
            // rbs2-msg-id property.
            var feedbackMessageId = Guid.NewGuid().ToString();

            feedbackMessage.ContentEncoding = Encoding.UTF8.WebName;
            feedbackMessage.ContentType = ApplicationJson;
            feedbackMessage.CorrelationId = iotmessageId;
            feedbackMessage.MessageId = feedbackMessageId;
            feedbackMessage.Properties.Add("messageType", "TransmissionFeedback");
            feedbackMessage.Properties.Add(DeviceMessageHeaders.RebusMessageId, feedbackMessageId);
            // Type written as "FullName, AssemblyName", using the assembly's simple name without a
            // version.
            feedbackMessage.Properties.Add(DeviceMessageHeaders.RebusMessageType, $"{distributeEnvelopeTransmissionFeedback.GetType().FullName}, {distributeEnvelopeTransmissionFeedback.GetType().Assembly.GetName().Name}");
            feedbackMessage.Properties.Add(DeviceMessageHeaders.RebusContentType, JsonDeviceMessageSerializer.JsonUtf8ContentType);

            await _deviceClient.SendEventAsync(feedbackMessage, cancellationToken);

            _logger.LogInformation("Sent feedback message " + "'" + feedbackMessage.MessageId + "'" + " for transmission message " + "'" + iotmessageId + "'" + ".");
        }

        /// <summary>
        /// Uploads a local file to a remote HTTPS endpoint using the Azure Storage Blob client library for .NET. To do this, the code obtains a SAS URI from the IoT Hub and then simply uses the corresponding storage SDK to upload the file.
        /// </summary>
        /// <param name="fileName">The desired name for the file, as it will appear on the server. It can be different from the actual local filename.</param>
        /// <param name="filePath">The local path to the file that needs to be uploaded.</param>
        /// <param name="cancellationToken">ALlows to abort the upload.</param>
        /// <param name="standard">Encoding used to read file to be uploaded.</param>
        /// <param name="throwOnError">When true, throws on exception. When false (default), returns false when an error occurs.</param>
        /// <returns>True when the file has been uploaded.</returns>
        public async Task<bool> UploadFileAsync(string fileName, string filePath, CancellationToken cancellationToken, Domain.Enums.Standards standard, bool throwOnError = false)
        {
            // Loops only while disconnected; once connected, a single attempt decides the result.
            // Returns false if cancelled between iterations, but cancellation during Task.Delay
            // throws instead.
            while (!cancellationToken.IsCancellationRequested)
            {
                if (!IsDeviceConnected)
                {
                    await Task.Delay(SleepDuration, cancellationToken);
                    continue;
                }

                // Over HTTP, each attempt also waits 15 seconds first.
                if (_transportType == TransportType.Http1)
                {
                    await Task.Delay(SleepDuration, cancellationToken);
                }

                FileUploadSasUriResponse sasUri = null;

                try
                {
                    var request = new FileUploadSasUriRequest() { BlobName = fileName };
                    // Only the SAS URI request is retried. Blob upload and completion errors go
                    // straight to the catch.
                    await UploadFileRetryPolicy.ExecuteAsync(async context =>
                    {
                        sasUri = await _deviceClient.GetFileUploadSasUriAsync(request, cancellationToken);
                    }, new Context("UploadFileAsync"));

                    // The bytes are uploaded as they are; ContentEncoding only labels the blob as
                    // gzip.
                    var blockBlob = new Microsoft.WindowsAzure.Storage.Blob.CloudBlockBlob(sasUri.GetBlobUri())
                    {
                        Properties =
                        {
                            ContentType = "application/octet-stream; charset=utf-8", ContentEncoding = "gzip"
                        }
                    };
                    if (standard == Domain.Enums.Standards.StanForDClassic)
                    {
                        using (var ms = new MemoryStream())
                        using (var sr = new StreamReader(filePath, Encoding.GetEncoding(Settings.Default.Encoding)))
                        using (var sw = new StreamWriter(ms, new UTF8Encoding(false), 1024, true))
                        {
                            await sr.BaseStream.CopyToAsync(sw.BaseStream);
                            // Rewind so the upload reads the buffered bytes from the start.
                            ms.Position = 0;
                            await blockBlob.UploadFromStreamAsync(ms, cancellationToken);
                        }
                    }
                    else
                    {
                        // FileMode.Open throws if the file is missing, which ends in the catch.
                        using var fileStreamSource = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                        await blockBlob.UploadFromStreamAsync(fileStreamSource, cancellationToken);
                    }

                    // Every SAS URI obtained is completed, with success or failure, so the hub
                    // closes the upload under that CorrelationId.
                    var successfulFileUploadCompletionNotification = new FileUploadCompletionNotification()
                    {
                        CorrelationId = sasUri.CorrelationId,
                        IsSuccess = true,
                        StatusCode = 200,
                        StatusDescription = "OK"
                    };

                    // Notify IoT Hub that the upload is complete
                    await _deviceClient.CompleteFileUploadAsync(successfulFileUploadCompletionNotification, cancellationToken);
                    return true;
                }
                catch (Exception ex)
                {
                    // Without a SAS URI there is no upload to complete with the hub.
                    if (sasUri != null)
                    {
                        var unsuccessfulFileUploadCompletionNotification = new FileUploadCompletionNotification()
                        {
                            CorrelationId = sasUri.CorrelationId,
                            IsSuccess = false,
                            StatusCode = 500,
                            StatusDescription = ex.Message
                        };
                        // Notify IoT Hub that the upload failed
                        await _deviceClient.CompleteFileUploadAsync(unsuccessfulFileUploadCompletionNotification, cancellationToken);
                    }
                    // With throwOnError false, every failure inside the try, including
                    // cancellation, yields false.
                    if (throwOnError)
                    {
                        throw;
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Only Disconnected or Disabled qualify; Disconnected_Retrying is left to the SDK. The
        /// static status starts as Disconnected, so the first call initializes.
        /// </summary>
        bool ShouldClientBeInitialized(ConnectionStatus connectionStatus)
        {
            return (connectionStatus == ConnectionStatus.Disconnected || connectionStatus == ConnectionStatus.Disabled)
                   && !string.IsNullOrWhiteSpace(_deviceConnectionString);
        }

        /// <summary>
        /// Awaits the close, then runs Dispose, which starts a second close of its own.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (_deviceClient != null)
            {
                await _deviceClient.CloseAsync(CancellationToken.None)
                                   .ConfigureAwait(false);
            }

            Dispose();
        }

        public void Dispose()
        {
            // Drops subscribers so no unrecoverable callbacks reach them during teardown.
            OnConnectionUnrecoverable = null;

            if (_deviceClient != null)
            {
                // Here we should never use .Result() or .Await(), b/c
                // Dispose() is typically UI thread and cannot await.
                _deviceClient.CloseAsync(CancellationToken.None)
                             .ConfigureAwait(false);
            }

            _deviceClient?.Dispose();
            // The wrapper owns the token source passed to its constructor and disposes it.
            _appCancellation.Dispose();
        }
    }
}
