/*
 * Holds the list of selectable Classic/2010 file pairs. It is written as the root Filparen, which
 * contains a Filparen array of StanfordFilpar items, and the constructor starts that list empty.
 * Add builds a pair from two extension strings. ResolveStandardFromExtension searches the pairs to
 * tell which standard an extension belongs to.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DALTEDOR.Sender.Domain
{
    [XmlRoot(ElementName = "Filparen", IsNullable = false)]
    [Serializable]
    public class ValbaraStanfordFilpar
    {
        [XmlArray("Filparen", IsNullable = false)]
        [XmlArrayItem("StanfordFilpar", IsNullable = false)]
        public List<StanfordFilpar> Filparen { get; set; }

        public ValbaraStanfordFilpar()
        {
            Filparen = new List<StanfordFilpar>();
        }

        public void Add(string stanfordClassicExtension, string stanford2010Extension, Enums.Kommunikationsriktning riktning)
        {
            Filtyp newFtClassic;
            // Only the empty string is treated as a missing side; it gives a Filtyp with empty
            // name and extension and Standard Ingen, so a pair may have a single side. The
            // extension also serves as the Filtyp name.
            if (stanfordClassicExtension != "")
            {
                newFtClassic = new Filtyp(stanfordClassicExtension, stanfordClassicExtension, Enums.Standards.StanForDClassic);
            }
            else
            {
                newFtClassic = new Filtyp("", "", Enums.Standards.Ingen);
            }

            Filtyp newFt2010;
            if (stanford2010Extension != "")
            {
                newFt2010 = new Filtyp(stanford2010Extension, stanford2010Extension, Enums.Standards.StanForD2010);
            }
            else
            {
                newFt2010 = new Filtyp("", "", Enums.Standards.Ingen);
            }
            
            // The pair's name is both extensions joined: "ab" and "cd" give "abcd", and "ab" with
            // "" gives "ab".
            Filparen.Add(new StanfordFilpar(stanfordClassicExtension + stanford2010Extension, riktning, newFtClassic, newFt2010));
        }

        public Enums.Standards ResolveStandardFromExtension(string extension)
        {
            if (extension == null)
            {
                return Enums.Standards.Ingen;
            }

            extension = extension.Trim();
            if (extension == "")
            {
                return Enums.Standards.Ingen;
            }

            // Input is trimmed and lower-cased, so " PRI " is looked up as "pri".
            extension = extension.ToLower();

            // Pairs are checked in list order, Classic before 2010 within each pair, so an
            // extension listed more than once resolves to its first hit. Empty sides never match,
            // because empty input has already returned Ingen.
            for (int i = 0; i <= Filparen.Count - 1; i++)
            {
                if (Filparen[i].StanfordClassic.Extension.ToLower() == extension)
                {
                    return Enums.Standards.StanForDClassic;
                }
                if (Filparen[i].Stanford2010.Extension.ToLower() == extension)
                {
                    return Enums.Standards.StanForD2010;
                }
            }

            return Enums.Standards.Ingen;
        }
    }
}
