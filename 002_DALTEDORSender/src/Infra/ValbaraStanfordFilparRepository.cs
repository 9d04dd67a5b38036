/*
 * Loads and saves the list of selectable Stanford file pairs as XML in the config folder. Load has
 * no fallback, so any failure in LoadFromFile reaches the caller.
 */
using DALTEDOR.Sender.Domain;
using System.IO;

namespace DALTEDOR.Sender.Infra
{
    public class ValbaraStanfordFilparRepository : AbstractXmlFileRepository<ValbaraStanfordFilpar>, IValbaraStanfordFilparRepository
    {
        const string filename = "StanfordFilparLista.xml";

        public ValbaraStanfordFilpar Load()
        {
            return LoadFromFile(Path.Combine(Folders.Config, filename));
        }
        
        public void Save(ValbaraStanfordFilpar filparlista)
        {
           SaveToFile(Path.Combine(Folders.Config, filename), filparlista);
        }
    }
}
