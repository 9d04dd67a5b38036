/*
 * Describes one file type by name, extension and standard, written as three XML attributes. The
 * empty constructor lets XmlSerializer create instances, and ValbaraStanfordFilpar.Add uses the
 * three-argument one.
 */
using System.Xml.Serialization;

namespace DALTEDOR.Sender.Domain
{
    public class Filtyp
    {
        public Filtyp()
        {
        }

        public Filtyp(string namn, string extension, Enums.Standards standard)
        {
            Namn = namn;
            Extension = extension;
            Standard = standard;
        }

        [XmlAttribute("Namn")]
        public string Namn { get; set; }

        [XmlAttribute("Extension")]
        public string Extension { get; set; }

        [XmlAttribute("Standard")]
        public Enums.Standards Standard { get; set; }
    }
}
