using System;
using System.Collections.Generic;
using System.Threading;
using DALTEDOR.Sender.Domain;
using DALTEDOR.Sender.Domain.Messaging;
using DALTEDOR.Sender.Infra.Messaging;
using Microsoft.Azure.Devices.Client;

namespace Sender.Tests
{
    public static class HubConnection
    {
        /// <summary>
        /// The steps of FormSender.InitializeIoTConnectivity, with the form's callbacks recorded.
        /// </summary>
        public static ConnectionStatusChangeReason? Connect(string connectionString, List<string> calls)
        {
            ConnectionStatusChangeReason? unrecoverable = null;
            if (Globals.deviceClient != null)
            {
                Globals.IoTCancellationTokenSource.Cancel();
                Globals.deviceClient.DisposeAsync().AsTask().Wait();
            }
            if (Globals.IoTCancellationTokenSource.IsCancellationRequested)
            {
                Globals.IoTCancellationTokenSource.Dispose();
                Globals.IoTCancellationTokenSource = new CancellationTokenSource();
            }
            var activator = new DefaultDeviceMessageHandlerActivator()
                .Handle(new SetDevicePropertiesCommandHandler(null))
                .Handle(new DistributeEnvelopeTransmissionHandler(() => calls.Add("distributed")))
                .Handle(new SetFileFailedCommandHandler(path => calls.Add("failed " + path)))
                .Handle(new SetFileFeedbackCommandHandler(() => calls.Add("feedback")))
                .Handle(new SendLogsToSelneraCommandHandler())
                .Handle(new SendOriginalFileToSelneraCommandHandler())
                .Handle(new ResetIoTConnectionCommandHandler(() => calls.Add("reset")));
            var pipeline = new DeviceMessagePipeline(
                new DeserializeDeviceMessageStep(new JsonDeviceMessageSerializer()),
                new CreateDeviceMessageHandlersStep(activator),
                new DispatchDeviceMessageStep());
            Globals.deviceClient = new DeviceClientWrapper(connectionString, pipeline, TransportType.Mqtt_Tcp_Only, Globals.traceLogger, Globals.IoTCancellationTokenSource);
            Globals.deviceClient.OnConnectionUnrecoverable += reason =>
            {
                Globals.IoTCancellationTokenSource.Cancel();
                unrecoverable = reason;
            };
            Globals.deviceClient.InitializeAndSetupClientAsync(Globals.IoTCancellationTokenSource.Token).Wait();
            return unrecoverable;
        }

    }
}
