/*
 * Reads and writes two XML lists of path settings in the Config folder, one for sending and one
 * for fetching, using the base class's file serialization. Each load returns null instead of
 * throwing when its file is missing.
 */
using System.Collections.Generic;
using System.IO;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    public class FilparensSokvegarRepository : AbstractXmlFileRepository<List<FilparetsSokvegar>>, IFilparensSokvegarRepository
    {
        private string filenameSkicka = "FilparensSokvegarSkicka.xml";
        private string filenameHamta = "FilparensSokvegarHamta.xml";

        public List<FilparetsSokvegar> LoadSokvegarForSkicka()
        {
            // Null means the config file does not exist yet, which is a different result from an
            // empty list loaded from a file.
            if (!File.Exists(Path.Combine(Folders.Config, filenameSkicka))) { return null; }
            return LoadFromFile(Path.Combine(Folders.Config, filenameSkicka));
        }

        public List<FilparetsSokvegar> LoadSokvegarForHamta()
        {
            if (!File.Exists(Path.Combine(Folders.Config, filenameHamta))) { return null; }
            return LoadFromFile(Path.Combine(Folders.Config, filenameHamta));
        }

        public void SaveSkicka(List<FilparetsSokvegar> filparensSokvegar)
        {
            SaveToFile(Path.Combine(Folders.Config, filenameSkicka), filparensSokvegar);
        }

        public void SaveHamta(List<FilparetsSokvegar> filparensSokvegar)
        {
            SaveToFile(Path.Combine(Folders.Config, filenameHamta), filparensSokvegar);
        }
    }
}
