/*
 * Holds only the name of a styrsystem, written as the Namn attribute of a Styrsystem element. The
 * empty constructor lets XmlSerializer and SenderInstellningar create blank instances.
 */
using System.Xml.Serialization;

namespace DALTEDOR.Sender.Domain
{
    [XmlRoot(ElementName = "Styrsystem", IsNullable = false)]
    [System.Serializable]
    public class Styrsystem
    {
        [XmlAttribute("Namn")]
        public string Namn { get; set; }
        
        public Styrsystem() {}

        public Styrsystem(string namn)
        {
            Namn = namn;
        }
    }
}
