/*
 * Static checks for user input. The bool and string checks report the result (an empty string
 * means valid), while the void checks throw InvalidOperationException with a Swedish message for
 * the caller to show. The vonum, objekt-id and delobjekt-id checks also log the rejected value
 * through Globals.traceLogger. The numeric checks enforce 30 to 365 history days, 0 to 60 wait
 * minutes and exactly five digits for each part of UtforandeAvverkningsforetag. ValidateSokveg
 * compares a path with the program's own Folders entries.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using DALTEDOR.Sender.Pres;

namespace DALTEDOR.Sender.Domain
{
    public static class Validators
    {
        /// <summary>
        /// Rejects null, empty and all-whitespace values, and any value whose first character is a
        /// space: " 12" fails but "12 " passes. A leading tab passes, since only a space is tested.
        /// </summary>
        public static bool ValidateOneVonum(string vonum)
        {
            if (string.IsNullOrEmpty(vonum))
            {
                return false;
            }

            if (string.IsNullOrEmpty(vonum.Trim()))
            {
                return false;
            }

            if (vonum.Substring(0, 1) == " ")
            {
                return false;
            }

            return true;
        }

        public static bool ValidateVonum(string value)
        {
            if (ValidateOneVonum(value))
            {
                return true;
            }
            
            // FormHelper.VirkesorderAvtalsobjekt supplies the field label in the log line.
            Globals.traceLogger.Info($"Felaktigt {FormHelper.VirkesorderAvtalsobjekt}:" + value);
            return false;
        }

        public static bool ValidateObjektId(this string value)
        {
            // Needs at least six characters with a digit first, and the rest is not checked:
            // "1abcde" passes and "a12345" fails.
            if (!string.IsNullOrEmpty(value) && value.Length >= 6 && char.IsDigit(value[0]))
            {
                return true;
            }

            Globals.traceLogger.Info("Objektidentitet måste vara minst 6 alfanumeriska tecken. Första tecknet måste vara en siffra." + value);

            return false;
        }

        public static bool ValidateDelobjektId(this string value)
        {
            // Null becomes "" so that Regex.IsMatch gets a string, and the pattern, which needs at
            // least one digit, then fails on it. Only 0 to 9 count: "0012" passes and "12a" fails.
            // In .NET "$" also matches before a final newline, so "12\n" passes.
            string valueString = value;
            if (value == null)
            {
                valueString = string.Empty;
            }
            string pattern = "^[0-9]+$"; //regex
            bool isNumeric = Regex.IsMatch(valueString, pattern);

            if (!string.IsNullOrEmpty(value) & isNumeric)
            {
                return true;
            }

            Globals.traceLogger.Info("Felaktig Delobjektidentitet, får endast innehålla numeriska värden" + value);

            return false;
        }

        /// <summary>
        /// Null, empty and a leading space each get their own message here. Everything else goes to
        /// ValidateVonum, which logs failures such as "\t" and gives "" when the value is valid.
        /// </summary>
        public static string VonumValidationText(this string vonum)
        {
            if (vonum == null)
            {
                return FormHelper.VirkesorderAvtalsobjekt.Capitalize() + " måste anges";
            }

            if (vonum.Length == 0)
            {
                return FormHelper.VirkesorderAvtalsobjekt.Capitalize() + " måste anges";
            }

            if (vonum.Substring(0, 1) == " ")
            {
                return FormHelper.VirkesorderAvtalsobjekt.Capitalize() + " får ej börja med blanksteg";
            }

            if (ValidateVonum(vonum))
            {
                return string.Empty;
            }

            return "Felaktigt " + FormHelper.VirkesorderAvtalsobjekt;
        }

        public static void ValidateDaysSavedInHistory(string text)
        {
            // Bounds are inclusive: "30" and "365" pass, "29" and "366" throw. int.TryParse uses
            // the current culture and allows surrounding whitespace and a sign, so " 45 " passes.
            int dayCount = 0;

            if (string.IsNullOrEmpty(text))
            {
                throw new InvalidOperationException("Ett värde måste anges");
            }

            if (!int.TryParse(text, out dayCount))
            {
                throw new InvalidOperationException("Värdet måste vara numeriskt");
            }

            if (dayCount < 30)
            {
                throw new InvalidOperationException("Värdet får inte vara mindre än 30 dagar");
            }

            if (dayCount > 365)
            {
                throw new InvalidOperationException("Värdet får inte vara större än 365 dagar");
            }
        }

        public static void ValidateWaitMinutes(string text)
        {
            // Same order of checks with inclusive bounds 0 to 60, so "0" and "60" pass and "61"
            // throws.
            int minuteCount = 0;

            if (string.IsNullOrEmpty(text))
            {
                throw new InvalidOperationException("Ett värde måste anges");
            }

            if (!int.TryParse(text, out minuteCount))
            {
                throw new InvalidOperationException("Värdet måste vara numeriskt");
            }

            if (minuteCount < 0)
            {
                throw new InvalidOperationException("Värdet får inte vara mindre än 0 minuter");
            }

            if (minuteCount > 60)
            {
                throw new InvalidOperationException("Värdet får inte vara större än 60 minuter");
            }
        }

        public static void ValidateMandatoryNumericTextfield(string text)
        {
            // NumberStyles.None allows digits only, with no sign, spaces or separators, so " 12"
            // and "1,2" throw. A value larger than long.MaxValue also fails to parse and throws
            // the same message.
            long val = 0;

            if (string.IsNullOrWhiteSpace(text))
            {
                throw new InvalidOperationException("Ett värde måste anges");
            }

            if (!long.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out val))
            {
                throw new InvalidOperationException("Värdet måste vara numeriskt");
            }
        }

        public static void ValidateMandatoryTextfield(string text)
        {
            // Only null or empty is refused, so a string of spaces passes, unlike in
            // ValidateMandatoryNumericTextfield.
            if (string.IsNullOrEmpty(text))
            {
                throw new InvalidOperationException("Ett värde måste anges");
            }
        }

        public static void ValidateEpost(string epost)
        {
            // Null or empty counts as valid, which makes the field optional. A non-empty value
            // needs an @ and no comma: "a@b" passes, while "ab" and "a@b,c@d" throw.
            if (string.IsNullOrEmpty(epost))
            {
                return;
            }

            if (epost.IndexOf('@') == -1)
            {
                throw new InvalidOperationException("En e-post adress måste innehålla ett @ tecken");
            }

            if (epost.IndexOf(',') > -1)
            {
                throw new InvalidOperationException("En e-post adress får inte innehålla ett kommatecken");
            }
        }

        public static string ValidateUtforandeAvverkningsforetagHkod(string text)
        {
            // Trim is called before any null check, so text must be non-null. The checks run in
            // order: empty, digits only, exactly five characters, not zero. "012" parses but fails
            // on length, and "01234" passes because its value is 1234.
            text = text.Trim();

            long val = 0;

            if (string.IsNullOrEmpty(text))
            {
                return "Fältet måste innehålla fem siffror";
            }

            // Digits only, so a sign such as in "-1234" is refused. "00000" passes this step but is
            // caught by the zero check below.
            if(!long.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out val))
            {
                return "Fältet måste innehålla fem siffror";
            }

            if (text.Trim().Length != 5)
            {
                return "Fältet måste innehålla fem siffror";
            }

            val = Convert.ToInt64(val);
            if (val == 0)
            {
                return "Värdet får inte bestå av enbart nollor";
            }

            return "";
        }

        public static string ValidateUtforandeAvverkningsforetagInterntNummer(string text)
        {
            // Same checks as the huvudkod but without the zero rule, so "00000" is accepted here.
            text = text.Trim();

            long val = 0;

            if (string.IsNullOrEmpty(text))
            {
                return "Fältet måste innehålla fem siffror";
            }

            if (!long.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out val))
            {
                return "Fältet måste innehålla fem siffror";
            }

            if (text.Trim().Length != 5)
            {
                return "Fältet måste innehålla fem siffror";
            }

            return "";
        }

        public static string ValidateSokveg(string sokveg)
        {
            // Returns "" for a path shorter than three characters or equal to one of the program's
            // own folders. Otherwise it returns the path with one trailing backslash removed:
            // "C:\data\" gives "C:\data". The == comparison is case-sensitive, so the same folder
            // written with different letter case is returned as a path.
            if (sokveg.Length < 3)
            {
                return "";
            }

            if (sokveg.Substring(sokveg.Length - 1) == @"\")
            {
                sokveg = sokveg.Substring(0, sokveg.Length - 1);
            }

            if (sokveg == Infra.Folders.SendToDaltedor)
            {
                return "";
            }

            if (sokveg == Infra.Folders.Config)
            {
                return "";
            }

            if (sokveg == Infra.Folders.Log)
            {
                return "";
            }

            if (sokveg == Infra.Folders.WorkingFolder)
            {
                return "";
            }

            if (sokveg == Infra.Folders.OriginalFiles)
            {
                return "";
            }

            if (sokveg == Infra.Folders.TestFiler)
            {
                return "";
            }

            if (sokveg == Infra.Folders.Download)
            {
                return "";
            }

            if (sokveg == Infra.Folders.InvalidFiles)
            {
                return "";
            }

            return sokveg;
        }
    }
}
