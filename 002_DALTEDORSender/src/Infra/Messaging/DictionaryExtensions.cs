/*
 * Extension that copies a string dictionary into a new Dictionary, so changes to the copy leave
 * the source untouched.
 */
using System.Collections.Generic;

namespace DALTEDOR.Sender.Infra.Messaging
{
    public static class DictionaryExtensions
    {
        public static IDictionary<string, string> Clone(this IDictionary<string, string> dictionary)
        {
            return new Dictionary<string, string>(dictionary);
        }
    }
}
