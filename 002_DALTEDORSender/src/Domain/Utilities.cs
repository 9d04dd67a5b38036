/*
 * Static helpers: lookups in the global settings for the chosen uppdragsgivare, filename and
 * extension parsing, size and log-line formatting, an unopened-error-file check and a folder
 * picker. The filename helpers build on each other. GetFileExtensionFromFilename feeds
 * FileExtensionWithoutGz and FileNameWithoutErr, and ResolveOriginalFilename combines
 * FileNameWithoutErr with FindNthCoccurenceOfCharacterInString.
 */
using System;
using System.Linq;
using DALTEDOR.Sender.Infra;

namespace DALTEDOR.Sender.Domain
{
    public static class Utilities
    {
        /// <summary>
        ///     Returnerar maskinens id hos uppdragsgivaren för den valda uppdragsgivaren
        /// </summary>
        public static string getMaskinIdForUppdragsgivare()
        {
            // Only a null selection is guarded against; the list is assumed non-null, as the
            // SenderInstellningar constructor leaves it. The first entry with a matching GPXnr
            // wins, so any later duplicates are ignored. With no match the result is "".
            if (Globals.senderInstellningar.ValdUppdragsgivare != null)
            {
                string valt_gpxnr = Globals.senderInstellningar.ValdUppdragsgivare.GPXnr;

                for (int i = 0; i < Globals.senderInstellningar.MaskinensIdHosUppdragsgivarna.Count; i++)
                {
                    if (Globals.senderInstellningar.MaskinensIdHosUppdragsgivarna[i].GPXnr == valt_gpxnr)
                    {
                        return Globals.senderInstellningar.MaskinensIdHosUppdragsgivarna[i].MaskinensId;
                    }
                }
            }

            return "";
        }

        /// <summary>
        ///     Returnerar e-post för den valda uppdragsgivaren
        /// </summary>
        public static string getEpostForUppdragsgivare()
        {
            // Same scan as getMaskinIdForUppdragsgivare, but returns Epost. A matching entry whose
            // Epost is null returns null, which VariableContent logs as "null".
            if (Globals.senderInstellningar.ValdUppdragsgivare != null)
            {
                string valt_gpxnr = Globals.senderInstellningar.ValdUppdragsgivare.GPXnr;

                for (int i = 0; i < Globals.senderInstellningar.MaskinensIdHosUppdragsgivarna.Count; i++)
                {
                    if (Globals.senderInstellningar.MaskinensIdHosUppdragsgivarna[i].GPXnr == valt_gpxnr)
                    {
                        return Globals.senderInstellningar.MaskinensIdHosUppdragsgivarna[i].Epost;
                    }
                }
            }

            return "";
        }

        /// <summary>
        ///     Kollar om alla chars i strängen är siffror.
        /// </summary>
        public static bool isAllCharDigit(string str)
        {
            // Null and empty both count as all digits, so a caller that needs a value must test
            // for emptiness itself. Char.IsDigit also accepts Unicode decimal digits outside 0 to
            // 9.
            if (str == null)
            {
                return true;
            }

            if (str == "")
            {
                return true;
            }

            for (int i = 0; i < str.Length; i++)
            {
                if (Char.IsDigit(str[i]) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        ///     Returnerar ny GUID
        /// </summary>
        public static string getNewGUID()
        {
            // Hyphens become underscores, so the 36-character form keeps its length, for example
            // xxxxxxxx_xxxx_xxxx_xxxx_xxxxxxxxxxxx.
            return Guid.NewGuid().ToString().Replace('-', '_');
        }

        /// <summary>
        ///     Plockar bort filändelsen från ett filnamn
        /// </summary>
        public static string GetFileExtensionFromFilename(this string filename)
        {
            if (filename == null)
            {
                return "";
            }

            filename = filename.Trim();
            if (filename == "")
            {
                return "";
            }

            // The dot test alone is not enough, because a dot may sit only in a folder name. In
            // that case, and for a trailing dot as in "name.", Path.GetExtension returns "" and
            // the length check below returns "".
            if (!filename.Contains('.'))
            {
                return "";
            }

            string ext = System.IO.Path.GetExtension(filename).ToLower();
            if (ext.Length == 0)
            {
                return "";
            }

            // Returns the last extension in lower case without its dot: " Report.PRI " gives "pri"
            // and "a.tar.gz" gives "gz".
            return ext.Substring(1);
        }

        /// <summary>
        ///     Plockar bort filändelsen gz från ett filnamn
        /// </summary>
        public static string FileExtensionWithoutGz(string filename)
        {
            // For "data.pri.gz" the first call gives "gz", the last three characters ".gz" are cut
            // off, and the second call gives "pri". Null or a name without an extension gives "".
            string ext = GetFileExtensionFromFilename(filename);
            if (ext.ToLower() != "gz")
            {
                return ext;
            }

            filename = filename.Substring(0, filename.Length - 3);

            return GetFileExtensionFromFilename(filename);
        }

        /// <summary>
        ///     Plockar bort endast '.err' från filnamnet, annan filändelse lämnas
        /// </summary>
        public static string FileNameWithoutErr(string filename)
        {
            // Only an extension of err, in any letter case, removes the last four characters:
            // "a.pri.err" gives "a.pri". A null name yields "" from the extension check and is
            // returned as null.
            if (GetFileExtensionFromFilename(filename).ToLower() != "err")
            {
                return filename;
            }

            filename = filename.Substring(0, filename.Length - 4);

            return filename;
        }

        /// <summary>
        ///     Returnerar filstorleken, som en strängrepresentation av kilobyte eller bytes
        /// </summary>
        public static string SizeInKB(long size)
        {
            long size_i_kb;
            string postfix;

            // Below 1024 the byte count is shown as it is. From 1024 up, integer division gives
            // whole kilobytes, so 2047 bytes is still "1 kB".
            if (size < 1024)
            {
                size_i_kb = size;
                postfix = " B";
            }
            else
            {
                size_i_kb = size/1024;
                postfix = " kB";
            }

            // The space in the format is a literal, so 1228 becomes "1 228". Up to three digits
            // leave a leading space, for example " 500", which Trim removes.
            string size_string = size_i_kb.ToString("# ##0").Trim();
            System.Threading.Thread.Sleep(10);

            return size_string + postfix;
        }

        /// <summary>
        /// Colons around the value keep empty and space-only values visible: ("x", "") gives "x:
        /// ::" and ("x", "a ") gives "x: :a :".
        /// </summary>
        public static string VariableContent(string rubrik, string innehall)
        {
            if (innehall == null)
            {
                return rubrik + ": null" + "\r\n";
            }
            else
            {
                return rubrik + ": :" + innehall + ":" + "\r\n";
            }
        }

        /// <summary>
        ///     Returnerar -1 om tecknet inte hittas, annars hittat tecken
        /// </summary>
        public static int FindNthCoccurenceOfCharacterInString(string stringToBeSearched, char characterToLookFor, int numberOfOccurences)
        {
            // Occurrences are counted from 1, and the index of the nth one is returned: "a-b-c"
            // with '-' and 2 gives 3. A count of 0 or less never matches, and a null string throws
            // inside the try, so both return -1.
            try
            {
                int count = 0;

                for (int i = 0; i < stringToBeSearched.Length; i++)
                {
                    if (stringToBeSearched[i] == characterToLookFor)
                    {
                        count++;

                        if (count == numberOfOccurences)
                        {
                            return i;
                        }
                    }
                }

                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Removes a trailing .err, then everything up to and including the fourth hyphen:
        /// "p1-p2-p3-p4-orig.pri.err" gives "orig.pri". Names with fewer than four hyphens come
        /// back with only .err removed.
        /// </summary>
        public static string ResolveOriginalFilename(string filename)
        {
            filename = FileNameWithoutErr(filename);

            int index = FindNthCoccurenceOfCharacterInString(filename, '-', 4);
            if (index == -1)
            {
                return filename;
            }

            return filename.Substring(index + 1);
        }

        public static bool IsErrorFileUnopened(string filename)
        {
            for (int i = 0; i < StatusManager.FilesUnopenedErrorMessages.Count; i++)
            {
                // Compared case-insensitively with ToLower, so filename must not be null.
                if (StatusManager.FilesUnopenedErrorMessages.ItemAt(i).Filename.ToLower() == filename.ToLower())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The folder the user chooses; empty when the dialog is cancelled.
        /// </summary>
        public static string OpenFolderSelectionDialog()
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                // The using block disposes the dialog once the result has been read.
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.SelectedPath : "";
            }
        }
    }
}
