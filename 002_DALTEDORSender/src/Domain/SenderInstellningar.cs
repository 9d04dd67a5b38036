/*
 * Holds the user settings as an XML-serializable object with root element Sender: login, chosen
 * uppdragsgivare, aggregat and styrsystem, the automatic send and fetch flags, watched file types
 * and validation switches. XmlSerializer keeps constructor values for any element missing from the
 * XML. Because the constructor fills every object and list member, none of them is left null.
 * Helper methods split UtforandeAvverkningsforetag at its fifth character, turn the two automatic
 * flags into display text, and build the numbered variable block that Write2990VariablesToLog
 * sends to the trace logger.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DALTEDOR.Sender.Infra;

namespace DALTEDOR.Sender.Domain
{
    [XmlRoot(ElementName = "Sender", IsNullable = false)]
    [Serializable]
    public class SenderInstellningar
    {
        /// <summary>
        /// XmlSerializer still writes this public field as an element under its own name, even
        /// without an attribute. The default of 30 is the lowest value that
        /// Validators.ValidateDaysSavedInHistory accepts.
        /// </summary>
        public int AntalDagarSomFilerSparasIHistorikmappen;

        public SenderInstellningar()
        {
            this.AntalDagarSomFilerSparasIHistorikmappen = 30;

            // Both lists start empty rather than null, so Utilities can read
            // MaskinensIdHosUppdragsgivarna.Count without a null check. With [XmlElement], each
            // item becomes a repeated element of that name, with no element wrapping the list.
            this.BevakadeFiltyper = new List<BevakadFiltyp>();
            this.MaskinensIdHosUppdragsgivarna = new List<MaskinensIdHosUppdragsgivaren>();

            // Get2990VariablesForLog reads ValdUppdragsgivare.GPXnr and the Namn of each Aggregat
            // without null checks, so these objects must stay non-null.
            this.ValdUppdragsgivare = new Uppdragsgivare();

            this.ValdMaskintillverkare = new Maskintillverkare();

            this.ValtAggregatA = new Aggregat();
            this.ValtAggregatB = new Aggregat();

            this.ValtStyrsystem = new Styrsystem();

            this.ValtAggregat = new Aggregat();

            // These flags are set to false explicitly, which is also their default.
            // SkickaAutomatiskt, HamtaAutomatiskt and AntalVantaMinuter are left at false and 0,
            // and the string members at null.
            this.AbortTransfer = false;

            this.KontrolleraVoNummerForMomFiler = false;
            this.KontrolleraObjektId = false;
            this.KontrolleraDelobjektId = false;
            this.ValideraStamkoordinat = false;
            this.ValideraAvleggskoordinat = false;
            this.KontrolleraOmAktivtAvtalsobjektFinns = false;
        }

        [XmlElement("Anvendarnamn", IsNullable = false)]
        public string Anvendarnamn { get; set; }

        [XmlElement("Losenord", IsNullable = false)]
        public string Losenord { get; set; }

        /// <summary>
        ///     Denna är egenvalt, sätts som senaste vald i GUI
        /// </summary>
        [XmlElement("ValdUppdragsgivare", IsNullable = false)]
        public Uppdragsgivare ValdUppdragsgivare { get; set; }

        [XmlElement("UtforandeAvverkningsforetag", IsNullable = false)]
        public string UtforandeAvverkningsforetag { get; set; }

        [XmlElement("ValdMaskintillverkare", IsNullable = false)]
        public Maskintillverkare ValdMaskintillverkare { get; set; }

        [XmlElement("ValtAggregatA", IsNullable = false)]
        public Aggregat ValtAggregatA { get; set; }

        [XmlElement("ValtAggregatB", IsNullable = false)]
        public Aggregat ValtAggregatB { get; set; }

        [XmlElement("ValtStyrsystem", IsNullable = false)]
        public Styrsystem ValtStyrsystem { get; set; }

        [XmlElement("ValtAggregat", IsNullable = false)]
        public Aggregat ValtAggregat { get; set; }

        [XmlElement("SkickaAutomatiskt", IsNullable = false)]
        public bool SkickaAutomatiskt { get; set; }

        [XmlElement("HamtaAutomatiskt", IsNullable = false)]
        public bool HamtaAutomatiskt { get; set; }

        [XmlElement("AntalVantaMinuter", IsNullable = false)]
        public int AntalVantaMinuter { get; set; }

        [XmlElement("MaskinensIdHosUppdragsgivarna", IsNullable = false)]
        public List<MaskinensIdHosUppdragsgivaren> MaskinensIdHosUppdragsgivarna { get; set; }

        [XmlElement("BevakadeFiltyper", IsNullable = false)]
        public List<BevakadFiltyp> BevakadeFiltyper { get; set; }

        [XmlElement("AbortTransfer", IsNullable = false)]
        public bool AbortTransfer { get; set; }

        [XmlElement("KontrolleraVoNummerForMomFiler", IsNullable = false)]
        public bool KontrolleraVoNummerForMomFiler { get; set; }

        [XmlElement("KontrolleraObjektId", IsNullable = false)]
        public bool KontrolleraObjektId { get; set; }

        [XmlElement("KontrolleraDelobjektId", IsNullable = false)]
        public bool KontrolleraDelobjektId { get; set; }

        [XmlElement("ValideraStamkoordinat", IsNullable = false)]
        public bool ValideraStamkoordinat { get; set; }

        [XmlElement("ValideraAvleggskoordinat", IsNullable = false)]
        public bool ValideraAvleggskoordinat { get; set; }

        [XmlElement("KontrolleraOmAktivtAvtalsobjektFinns", IsNullable = false)]
        public bool KontrolleraOmAktivtAvtalsobjektFinns { get; set; }

        /// <summary>
        ///     Huvudkoden i UtforandeAvverkningsforetag kan inte innehålla nollor
        /// </summary>
        public string UtforandeAvverkningsforetagsHuvudkod()
        {
            // Splits at index 5 together with UtforandeAvverkningsforetagsInterntNr. For
            // "1234500042" this gives "12345" here and "00042" there. Strings of five characters
            // or fewer are returned whole, and the other method then returns "".
            if (UtforandeAvverkningsforetag == null)
            {
                return "";
            }

            if (UtforandeAvverkningsforetag.Length < 5)
            {
                return UtforandeAvverkningsforetag;
            }

            return UtforandeAvverkningsforetag.Substring(0, 5);
        }

        public string UtforandeAvverkningsforetagsInterntNr()
        {
            if (UtforandeAvverkningsforetag == null)
            {
                return "";
            }

            // Exactly five characters also gives "" here, because the whole string already went to
            // the huvudkod. Validators checks each part for exactly five digits.
            if (UtforandeAvverkningsforetag.Length <= 5)
            {
                return "";
            }

            return UtforandeAvverkningsforetag.Substring(5);
        }

        /// <summary>
        ///     Converts kommunikationsinställning for skickad
        /// </summary>
        public string KommunikationsinstellningForSkickad()
        {
            if (SkickaAutomatiskt)
            {
                return "Skicka automatiskt";
            }

            return "Skicka manuellt";
        }

        /// <summary>
        ///     Converts kommunikationsinställning for hämtad
        /// </summary>
        public string KommunikationsinstellningForHamtad()
        {
            if (HamtaAutomatiskt)
            {
                return "Hämta automatiskt";
            }

            return "Hämta manuellt";
        }

        /// <summary>
        ///     Returnerar 2990-variablerna i en sträng
        /// </summary>
        public string Get2990VariablesForLog()
        {
            // Each entry passes through Utilities.VariableContent, so the value sits between
            // colons, for example " 2 Användarnamn: :abc:", and null prints as "null". Entries 3,
            // 4, 5, 10, 11, 13 and 15 are fixed texts. The e-mail entry reads through
            // Globals.senderInstellningar rather than this instance.
            return "\r\n---------------\r\n" +
                   "2990 variabler:\r\n" +
                   Utilities.VariableContent(" 1 Uppdragsgivare", ValdUppdragsgivare.GPXnr) +
                   Utilities.VariableContent(" 2 Användarnamn", Anvendarnamn) +
                   Utilities.VariableContent(" 3 Giud", "N/A") +
                   Utilities.VariableContent(" 4 Maskintillverkare", "") +
                   Utilities.VariableContent(" 5 Styrsystem", "") +
                   Utilities.VariableContent(" 6 Aggregat A", ValtAggregatA.Namn) +
                   Utilities.VariableContent(" 7 Aggregat B", ValtAggregatB.Namn) +
                   Utilities.VariableContent(" 8 OS version", DALTEDOR.Sender.Infra.Utilities.GetOperatingSystemText(Environment.OSVersion) + " (" + Environment.OSVersion.Version.ToString() + ")") +
                   Utilities.VariableContent(" 9 Sender version", VersionHelper.GetSenderBinaryVersion()) +
                   Utilities.VariableContent("10 Version på ini-filer", "N/A") +
                   Utilities.VariableContent("11 Installationstyp", "universell") +
                   Utilities.VariableContent("12 Valt aggregat", ValtAggregat.Namn) +
                   Utilities.VariableContent("13 Originalfilnamn:", "N/A") +
                   Utilities.VariableContent("14 E-post för uppdragsgivare", Utilities.getEpostForUppdragsgivare()) +
                   Utilities.VariableContent("15 Applikation", "Sender XC");
        }

        public void Write2990VariablesToLog()
        {
            // Writes the whole block as a single Info entry.
            Globals.traceLogger.Info(Get2990VariablesForLog());
        }
    }
}
