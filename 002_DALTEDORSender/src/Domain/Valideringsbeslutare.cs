/*
 * Capitalize upper-cases the first character of a string. Valideringsbeslutare answers, one check
 * per method, whether a file gets that validation, by combining a fixed list of extensions with
 * switches in Globals.senderInstellningar. The callers pass the extension already lowercased,
 * except to SkallAvleggskoordinatValideras, which takes the file name, extracts the extension
 * itself and also honours Globals.IgnoreCoordinates. An extension missing from a method's list
 * always gives false.
 */
using System.Linq;

namespace DALTEDOR.Sender.Domain
{
    public static class StringExtensions
    {
        /// <summary>
        /// Only the first character changes, by the current culture's rules, so "pri" gives "Pri"
        /// and "pRI" gives "PRI". An empty string throws InvalidOperationException from First, and
        /// null throws ArgumentNullException.
        /// </summary>
        public static string Capitalize(this string source)
        {
            return source.First().ToString().ToUpper() + source.Substring(1);
        }
    }

    public static class Valideringsbeslutare
    {
        /// <summary>
        /// This is the only check here that no global switch gates: the six listed extensions
        /// always get it, and "mom" only while KontrolleraVoNummerForMomFiler is on.
        /// </summary>
        public static bool SkallVonumValideras(string extensionInLowerCase)
        {
            if (extensionInLowerCase == "pri")
                return true;
            if (extensionInLowerCase == "hpr")
                return true;
            if (extensionInLowerCase == "prl")
                return true;
            if (extensionInLowerCase == "fpr")
                return true;
            if (extensionInLowerCase == "ktr")
                return true;
            if (extensionInLowerCase == "hqc")
                return true;
            if (extensionInLowerCase == "mom" && Globals.senderInstellningar.KontrolleraVoNummerForMomFiler)
                return true;
            return false;
        }

        public static bool SkallObjektIdValideras(string extensionInLowerCase)
        {
            if (Globals.senderInstellningar.KontrolleraObjektId)
            {
                if (extensionInLowerCase == "pri")
                    return true;
                if (extensionInLowerCase == "hpr")
                    return true;
                if (extensionInLowerCase == "prl")
                    return true;
                if (extensionInLowerCase == "fpr")
                    return true;
                // This gives the same result as an unlisted extension, so "mom" files never get
                // this check, unlike in SkallDelobjektIdValideras, which includes them.
                if (extensionInLowerCase == "mom")
                    return false;
            }
            return false;
        }

        public static bool SkallDelobjektIdValideras(string extensionInLowerCase)
        {
            if (Globals.senderInstellningar.KontrolleraDelobjektId)
            {
                if (extensionInLowerCase == "pri")
                    return true;
                if (extensionInLowerCase == "prl")
                    return true;
                if (extensionInLowerCase == "hpr")
                    return true;
                if (extensionInLowerCase == "fpr")
                    return true;
                if (extensionInLowerCase == "mom")
                    return true;
            }
            return false;
        }

        public static bool SkallStamkoordinatValideras(string extensionInLowerCase)
        {
            if (Globals.senderInstellningar.ValideraStamkoordinat)
            {
                if (extensionInLowerCase == "pri")
                    return true;
                if (extensionInLowerCase == "hpr")
                    return true;
            }

            return false;
        }

        public static bool SkallAvleggskoordinatValideras(string filnamn)
        {
            string extensionInLowerCase = Utilities.GetFileExtensionFromFilename(filnamn);
            if (!Globals.senderInstellningar.ValideraAvleggskoordinat)
                return false;

            if (extensionInLowerCase != "prl" && extensionInLowerCase != "fpr")
                return false;

            // The whole name is matched case-sensitively, exactly as passed in, so an entry that
            // differs only in case or in its folder part does not match.
            foreach (var ignoreFile in Globals.IgnoreCoordinates)
            {
                if (ignoreFile == filnamn)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
