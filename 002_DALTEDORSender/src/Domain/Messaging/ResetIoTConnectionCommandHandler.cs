/*
 * Handles a reset command in two parts: it clears the stored user name and password in the shared
 * settings, then tears down the IoT Hub connection. Each part has its own try block, so a failed
 * settings save is logged and the connection reset still runs. The callback runs only after the
 * connection part completes without an exception.
 */
using System;
using Microsoft.Azure.Devices.Client;
using DALTEDOR.Sender.Infra.Messaging;
using Sender.Contracts.Commands;

namespace DALTEDOR.Sender.Domain.Messaging
{
    public class ResetIoTConnectionCommandHandler : IDeviceMessageHandler<ResetIoTConnectionCommand>
    {
        protected Action Callback { get; }

        /// <summary>
        /// Leaves Callback null, so nothing is invoked after a reset.
        /// </summary>
        public ResetIoTConnectionCommandHandler() { }

        public ResetIoTConnectionCommandHandler(Action callback)
        {
            Callback = callback;
        }

        public void Handle(ResetIoTConnectionCommand message)
        {
            Globals.traceLogger.Info("Received ResetIoTConnectionCommand command");
            try
            {
                // The shared in-memory settings object is cleared before it is persisted, so the
                // cleared values stay in memory even if Save throws.
                Globals.senderInstellningar.Anvendarnamn = null;
                Globals.senderInstellningar.Losenord = null;
                Globals.senderInstellningarRepository.Save(Globals.senderInstellningar);
                Globals.traceLogger.Info("Senderinstellningar user/pwd is reset");
            }
            catch(Exception e)
            {
                Globals.traceLogger.Error("Error in ResetIoTConnectionCommand senderInstellningar", e);
            }
            try
            {
                Globals.iotHubConnectionStringRepository.Reset();
                // The wrapper disposes the token source it was given, so it is cancelled first and
                // the client dropped: a later connection then starts with a new source.
                Globals.IoTCancellationTokenSource.Cancel();
                Globals.deviceClient?.Dispose();
                Globals.deviceClient = null;
                
                Globals.traceLogger.Info("IoT connection is reset");
                Callback?.Invoke();
            }
            catch(Exception e)
            {
                Globals.traceLogger.Error("Error in ResetIoTConnectionCommand iothub", e);
            }

        }
    }
}
