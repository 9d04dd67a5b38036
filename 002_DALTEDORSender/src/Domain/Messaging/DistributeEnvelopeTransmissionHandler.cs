/*
 * Stores resources from a DistributeEnvelopeTransmissionCommand on disk and records them as
 * received. Handle gets each resource's bytes with SasUrlHelper.GetBytes and passes them to
 * Distribute. Distribute picks a target folder by file extension from the shared
 * Globals.filparOchSokvegarHandler settings and falls back to the "övriga" paths. Writes go
 * through one static lock shared by all instances. After a write, the
 * StatusManager.FilesReceiveCompleted list is updated and the optional callback runs.
 */
using Microsoft.Azure.Devices.Client;
using Newtonsoft.Json;
using System.IO;
using System;
using System.Linq;
using System.Text;
using DALTEDOR.Sender.Infra.Messaging;
using Polly;
using Sender.Contracts.Commands;
using System.Collections.Generic;
using DALTEDOR.Sender.Domain.UserSettings;

namespace DALTEDOR.Sender.Domain.Messaging
{
    public class DistributeEnvelopeTransmissionHandler : IDeviceMessageHandler<DistributeEnvelopeTransmissionCommand>
    {
        #region Properties
        /// <summary>
        /// Optional action run after each resource that is stored; null when none is given.
        /// </summary>
        protected Action Callback;
        public DistributeEnvelopeTransmissionHandler(Action callback = null)
        {
            Callback = callback;
        }
        #endregion Properties

        #region Methods
        public void Handle(DistributeEnvelopeTransmissionCommand command)
        {
            Globals.traceLogger.Info($"Received {nameof(DistributeEnvelopeTransmissionCommand)} command [resources count: {command.Resources.Count}]");

            // Resources are handled in order. An exception from GetBytes is not caught here and
            // ends the loop, while failures inside Distribute are caught and logged there.
            foreach (Resource resource in command.Resources)
            {
                Globals.traceLogger.Debug(
                    $"Get Stanford resource [name: {resource.Name}, type: {resource.Type}]");
                byte[] content = SasUrlHelper.GetBytes(resource.SasUrl);
                Distribute(resource.Name,resource.Type, content);
            }
        }


        /// <summary>
        /// Flattens the path lists of every entry named "övriga" and drops null or empty paths;
        /// returns an empty array when there are none.
        /// </summary>
        public static string[] GetDefaultReceivePaths()
        {
            return (Globals.filparOchSokvegarHandler.filpardataHamta
                .Where(x => x.Namn == "övriga")
                .SelectMany(x => x.Sokvegar))
                .Where(x => !String.IsNullOrEmpty(x))
                .ToArray();
        }

        /// <summary>
        /// Static, so every handler instance serializes its delete-and-write on the same object.
        /// </summary>
        private static readonly object Lock = new object();
        public void Distribute(string name, ResourceType type, byte[] content)
        {
            // Lowercased extension without the dot, taken from the raw name: "Data.PRI" gives
            // "pri", and a name without an extension gives an empty string.
            string ext = Path.GetExtension(name).ToLower().Replace(".", string.Empty);
            // Splitting on invalid file-name characters and rejoining removes them, so "a:b?.pri"
            // becomes "ab.pri".
            string fileName = string.Join(string.Empty, name.Split(Path.GetInvalidFileNameChars()));
            try
            {
                // SingleOrDefault throws when two entries share the extension; the catch below
                // logs it and nothing is stored.
                FilparetsSokvegar sokvagarForFilpar =
                    Globals.filparOchSokvegarHandler.filparensSokvegarHamta.SingleOrDefault(
                        x => x.FilparetsNamn.ToLowerInvariant() == ext);
                // With no matching entry, an empty list is used, so only the default paths remain.
                if (sokvagarForFilpar == null)
                {
                    sokvagarForFilpar = new FilparetsSokvegar();
                    sokvagarForFilpar.Sokvegar = new List<string>();
                }

                // All paths to check where not an empty string
                var paths = sokvagarForFilpar.Sokvegar
                    .Concat(GetDefaultReceivePaths())
                    .Where(x => !String.IsNullOrEmpty(x))
                    .ToArray();

                // Only the first path is used, and pair-specific paths come before the defaults.
                // With no path at all, First throws and the catch logs the failure.
                var path = Path.Combine(paths.First(), fileName); 
            
                lock (Lock)
                {
                    // An existing file with the same name is replaced.
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }

                    File.WriteAllBytes(path, content);
                    Globals.traceLogger.Info($"Stored Stanford [file: {path}, content size: {content.Length}]");
                }

                FileInfo fi = new FileInfo(path);
                if (fi != null)
                {
                    // Removing by name first keeps a single status entry per file when the same
                    // name arrives again.
                    StatusManager.FilesReceiveCompleted.RemoveItemOrFileByName(fi.Name, true);
                    var simpleFileInfo = new SimpleFileInfo()
                    {
                        Filename = fi.Name,
                        Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                        SizeInKB = Utilities.SizeInKB(fi.Length),
                        Status = Enums.Filstatus.ReceiveCompleted
                    };
                    StatusManager.FilesReceiveCompleted.AddItemOrFile(simpleFileInfo, true);
                }

                // Reached only when the store and the status update both succeed.
                Callback?.Invoke();

            }
            catch (Exception e)
            {
                Globals.traceLogger.Error(
                        "Unable to storage Stanford [name: " + fileName + ", extension: " + ext + ", exception: " + e.Message + "]");
            }
        }
        #endregion Methods
    }
}
