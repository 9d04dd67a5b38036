/*
 * Pairs a StanForD Classic file type with its StanForD 2010 counterpart, under a name and a
 * communication direction. Namn and Riktning are written as XML attributes and the two file types
 * as child elements. The empty constructor is there for XmlSerializer. ValbaraStanfordFilpar.Add
 * names each pair by joining both extensions.
 */
using System.Xml.Serialization;

namespace DALTEDOR.Sender.Domain
{
    [XmlRoot(ElementName = "StanfordFilpar", IsNullable = false)]
    public class StanfordFilpar
    {
        [XmlAttribute("Namn")]
        public string Namn { get; set; }

        [XmlAttribute("Riktning")]
        public Enums.Kommunikationsriktning Riktning { get; set; }

        [XmlElement("StanfordClassic", IsNullable = false)]
        public Filtyp StanfordClassic { get; set; }

        [XmlElement("Stanford2010", IsNullable = false)]
        public Filtyp Stanford2010 { get; set; }

        public StanfordFilpar()
        {
        }

        public StanfordFilpar(string namn, Enums.Kommunikationsriktning riktning, Filtyp filtypClassic, Filtyp filtyp2010)
        {
            Namn = namn;
            Riktning = riktning;
            StanfordClassic = filtypClassic;
            Stanford2010 = filtyp2010;
        }

        /// <summary>
        /// The enum member's name comes first, so Riktning Skicka with Namn "ab" gives "Skicka ab".
        /// </summary>
        public override string ToString()
        {
            return Riktning + " " + Namn;
        }
    }
}
