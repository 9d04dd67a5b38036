/*
 * Holds one file parameter entry: a name, a communication direction, the file extension for each
 * StanForD standard, which standard is chosen, and a list of strings. ValdExtension picks the
 * extension that matches the chosen standard.
 */
using System.Collections.Generic;

namespace DALTEDOR.Sender.Domain
{
    public class Filpardata
    {
        public string Namn { get; set; }

        public Enums.Kommunikationsriktning Riktning { get; set; }

        public string ExtensionStanfordClassic { get; set; }

        public string ExtensionStanford2010 { get; set; }

        public Enums.Standards ValdStandard { get; set; }

        public List<string> Sokvegar { get; set; }

        /// <summary>
        /// Returns the extension for the chosen standard, or an empty string when ValdStandard is
        /// neither StanForDClassic nor StanForD2010.
        /// </summary>
        public string ValdExtension()
        {
            if (this.ValdStandard == Enums.Standards.StanForDClassic)
                return this.ExtensionStanfordClassic;
            return this.ValdStandard == Enums.Standards.StanForD2010 ? this.ExtensionStanford2010 : "";
        }

        public override string ToString()
        {
            // Null parts become empty text, so the result can hold doubled spaces, e.g. a null
            // classic extension leaves two spaces after the direction.
            return this.Riktning.ToString() + " " + this.ExtensionStanfordClassic + " " + this.ExtensionStanford2010 + " " + this.Namn;
        }
    }
}
