using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AutomationManager.Common.Helpers
{
    public static class StringHelper
    {
        /// <summary>
        /// Split tags by separator to string array with no empty items.
        /// </summary>
        /// <param name="input">String to be splitted</param>
        /// <param name="separator">Separator</param>
        /// <returns>string array with no empty items.</returns>
        public static IEnumerable<string> SplitString(string input, char separator)
        {
            input = input ?? string.Empty;
            // Splitting on "a, ,b" with ',' yields "a", " ", "b". Trimming turns " " into an empty
            // entry, and the Where removes it, so the result is ["a","b"].
            string[] tags = input.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);

            return tags.Select(tag => tag.Trim()).Where(tag => !string.IsNullOrEmpty(tag));
        }

        /// <summary>
        /// Decodes encoded base64 string using specified encoding.
        /// ASCII is used by default
        /// </summary>
        public static string DecodeFrom64(string input, Encoding encoding = null)
        {
            // Under ASCII, characters outside 0-127 decode to '?', so non-ASCII text needs an
            // explicit encoding. Invalid base64 throws FormatException.
            encoding = encoding ?? Encoding.ASCII;
            if (!string.IsNullOrEmpty(input))
            {
                return encoding.GetString(Convert.FromBase64String(input));
            }
            return string.Empty;
        }

        /// <summary>
        /// Encodes string to base64 using specified encoding
        /// ASCII is used by default
        /// </summary>
        public static string EncodeTo64(string input, Encoding encoding = null)
        {
            encoding = encoding ?? Encoding.ASCII;
            if (!string.IsNullOrEmpty(input))
            {
                return Convert.ToBase64String(encoding.GetBytes(input));
            }
            return string.Empty;
        }
    }
}
