/*
 * Numbered validation outcomes, each with a Description attribute that holds its display text,
 * which can be looked up by reflection.
 */
using System.ComponentModel;

namespace Selnera.Produktion.SenderFrontendApi.Contracts.Models.Enums
{
    /// <summary>
    /// Enum used by PFSender (sendvalidate) to send information back to SF
    /// </summary>
    public enum SenderXCValidationResult
    {
        /// <summary>
        /// Numbering starts at 1, so a default-initialized value of 0 matches no member.
        /// </summary>
        [Description("OK")]
        ValideradOK = 1,
        [Description("Aktivt avtalsobjekt saknas")]
        AktivtAvtalsobjektSaknas = 2,
        [Description("Ändra så att uppdragsgivare överensstämmer med avtalsobjektet i filen")]
        UppdragsgivareMismatchar = 3,
        /// <summary>
        /// Unlike 3, this mismatch is accepted, as its text says.
        /// </summary>
        [Description("Uppdragsgivare stämmer ej överens med uppdragsgivaren på avtalsobjektet, men OK")]
        UppdragsgivareMismatcharMenOK = 4,
        [Description("Avtalsobjektets uppdragsgivare finns inte registrerad för produktionsrapportering")]
        AvtalsobjektetsUppdragsgivareSaknasIPF = 5,
        [Description("Virkesordernummer fel.")]
        VonumError = 6,
        /// <summary>
        /// A new outcome needs its own value and its own Description text.
        /// </summary>
        [Description("Internt serverfel. Försök igen senare")]
        InternalError = 7
    }
}
