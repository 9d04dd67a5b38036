/*
 * Loads and saves the list of selectable clients as XML in the config folder. Unlike a settings
 * load, failure produces no default file.
 */
using DALTEDOR.Sender.Domain;
using System.IO;

namespace DALTEDOR.Sender.Infra
{
    public class ValbaraUppdragsgivareRepository : AbstractXmlFileRepository<ValbaraUppdragsgivare>, IValbaraUppdragsgivareRepository
    {
        const string filename = "SenderUppdragsgivareLista.xml";

        public ValbaraUppdragsgivare Load()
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

        public void Save(ValbaraUppdragsgivare valbaraUppdragsgivare)
        {
            SaveToFile(Path.Combine(Folders.Config, filename), valbaraUppdragsgivare);
        }
    }
}
