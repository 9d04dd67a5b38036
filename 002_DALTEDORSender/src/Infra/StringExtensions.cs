/*
 * Capitalizes just the first character and leaves the rest unchanged; null throws, and an empty
 * string is returned as is.
 */
using System;

namespace DALTEDOR.Sender.Infra
{
    public static class StringExtensions
    {
        public static string FirstCharToUpper(this string input)
        {
            switch (input)
            {
                case null: throw new ArgumentNullException(nameof(input));
                case "":
                    return input;
                default:
                    return input[0].ToString().ToUpper() + input.Substring(1);
            }
        }
    }
}
