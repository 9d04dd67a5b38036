/*
 * Loads and saves the control-system selection list as XML in the Config folder. Any exception
 * during loading gives null, so callers cannot tell a missing file from an unreadable one.
 */
using DALTEDOR.Sender.Domain;
using System.IO;

namespace DALTEDOR.Sender.Infra
{
    public class ValbaraStyrsystemRepository : AbstractXmlFileRepository<ValbaraStyrsystem>, IValbaraStyrsystemRepository
    {
        private const string filename = "SenderStyrsystemLista.xml";

        public ValbaraStyrsystem Load()
        {
            try
            {
                return LoadFromFile(Path.Combine(Folders.Config, filename));
            }
            catch 
            {
                return null;
            }
        }

        /// <summary>
        /// Save has no catch, so write errors reach the caller.
        /// </summary>
        public void Save(ValbaraStyrsystem valbaraStyrsystem)
        {
            SaveToFile(Path.Combine(Folders.Config, filename), valbaraStyrsystem);
        }
    }
}
