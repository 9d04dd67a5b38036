/*
 * Stores feedback entries sent for one file. Each incoming item becomes a
 * UserSettings.FileFeedback stamped with the current time. The entries are saved through
 * Globals.fileFeedbackRepository under the command's file name, and then the callback runs.
 */
using System;
using System.Linq;
using DALTEDOR.Sender.Domain.UserSettings;
using DALTEDOR.Sender.Infra.Messaging;
using Sender.Contracts.Commands;

namespace DALTEDOR.Sender.Domain.Messaging
{
    public class SetFileFeedbackCommandHandler : IDeviceMessageHandler<SetFileFeedbackCommand>
    {
        protected Action Callback { get; }
        public SetFileFeedbackCommandHandler(Action callback)
        {
            Callback = callback;
        }

        public void Handle(SetFileFeedbackCommand message)
        {
            Globals.traceLogger.Info("Received SetFileFeedbackCommand command [FileName: " + message.FileName + "]");
            if (string.IsNullOrEmpty(message.FileName))
            {
                return;
            }

            // A single code below 1 rejects the whole batch, so nothing is saved; an empty list
            // passes and is saved as empty.
            if (message.FileFeedback.Any(fileFeedback => fileFeedback.Code < 1))
            {
                Globals.traceLogger.Info($"{nameof(SetFileFeedbackCommand)} one or more codes invalid.");
                return;
            }

            // DateTime.Now is read per item, so entries in one batch can differ slightly in Saved.
            var feedbacks = message.FileFeedback
                .Select(fileFeedback =>
                    new UserSettings.FileFeedback(message.FileName, fileFeedback.Code, fileFeedback.Message,
                        DateTime.Now, fileFeedback.Header))
                .ToList();
            Globals.fileFeedbackRepository.Save(message.FileName, feedbacks);
            Callback?.Invoke();
        }
    }
}
