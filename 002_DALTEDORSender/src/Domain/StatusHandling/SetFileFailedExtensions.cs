/*
 * String helpers for failed files: one names the error file for a file, another finds which
 * trailing part of a hyphenated name matches a file in Folders.OriginalFiles.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DALTEDOR.Sender.Infra;

namespace DALTEDOR.Sender.Domain.StatusHandling
{
    public static class SetFileFailedExtensions
    {
        public const string ErrorExtension = ".pferr";

        /// <summary>
        /// Inserts a hyphen before the extension and appends .pferr: "x.mer" gives "x-.mer.pferr",
        /// and "x" gives "x-.pferr".
        /// </summary>
        public static string ComposeErrorFileName(string fileName)
        {
            string ext = Path.GetExtension(fileName);
            return fileName.Substring(0, fileName.Length - ext.Length) + "-" + ext + ErrorExtension;
        }

        /// <summary>
        /// Yields non-overlapping match positions: "a-b-c" with "-" gives 1 and 3.
        /// </summary>
        public static IEnumerable<int> AllIndexesOf(this string str, string searchString)
        {
            var minIndex = str.IndexOf(searchString);
            while (minIndex != -1)
            {
                yield return minIndex;
                minIndex = str.IndexOf(searchString, minIndex + searchString.Length);
            }
        }

        /// <summary>
        /// Tries the whole name, then the text after each hyphen in turn: "a-b-c.mer" tries
        /// "a-b-c.mer", "b-c.mer" and "c.mer". A candidate matches only when
        /// Path.Combine(Folders.OriginalFiles, candidate) equals an entry exactly; if none matches,
        /// the result is an empty string.
        /// </summary>
        public static string FindOriginalFile(string fileName, string[] filePaths)
        {
            const string searchString = "-";
            var indexOf = fileName.AllIndexesOf(searchString);
            var startIndex = 0;
            var iterated = fileName;
            for (var i = 0; i < indexOf.Count() + 1; i++)
            {
                iterated = iterated.Substring(startIndex);
                startIndex = iterated.IndexOf(searchString) + 1;
                bool originalFileExists = filePaths.Any(f => f == Path.Combine(Folders.OriginalFiles, iterated));
                if (!originalFileExists)
                {
                    continue;
                }

                return iterated;
            }

            return string.Empty;
        }
    }
}
