/*
 * Loads and saves the machine-manufacturer selection list as XML in the Config folder. Any
 * exception during loading gives null, so callers cannot tell a missing file from an unreadable
 * one.
 */
using System.IO;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    public class ValbaraMaskintillverkareRepository : AbstractXmlFileRepository<ValbaraMaskintillverkare>, IValbaraMaskintillverkareRepository
    {
        private string filename = "SenderMaskintillverkareLista.xml";

        public ValbaraMaskintillverkare Load()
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
        public void Save(ValbaraMaskintillverkare valbaraMaskintillverkare)
        {
            SaveToFile(Path.Combine(Folders.Config, filename), valbaraMaskintillverkare);
        }
    }
}
