/*
 * Loads and saves the sender settings XML in the config folder. When loading throws
 * FileNotFoundException or InvalidOperationException, Load starts over from defaults. It flags
 * that the basic settings should be shown, resets the IoT hub connection string, writes a new
 * default file and returns it. Other exceptions reach the caller.
 */
using DALTEDOR.Sender.Domain;
using System;
using System.IO;

namespace DALTEDOR.Sender.Infra
{
    public class SenderInstellningarRepository : AbstractXmlFileRepository<SenderInstellningar>, ISenderInstellningarRepository
    {
        const string filename = "SenderInstellningar.xml";

        public SenderInstellningar Load()
        {
            try
            {
                return LoadFromFile(Path.Combine(Folders.Config, filename));
            }
            catch (Exception e) when (e is FileNotFoundException || e is InvalidOperationException)
            {
                Globals.VisaGrundinstellningar = true;
                Globals.iotHubConnectionStringRepository.Reset();

                var senderInstellningar = new SenderInstellningar();
                Globals.traceLogger.Info("Skapar ny xml-fil: " + filename);

                // Writing the defaults right away means the next Load finds a file and does not
                // reset the connection string again.
                Save(senderInstellningar);

                return senderInstellningar;
            }
        }

        public void Save(SenderInstellningar senderInstellningar)
        {
            SaveToFile(Path.Combine(Folders.Config, filename), senderInstellningar);
        }
    }
}
