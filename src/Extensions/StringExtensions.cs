using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace AutomationManager.Common.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// A null value throws when enumerated; the SecureString is not made read-only, and the
        /// caller owns its disposal.
        /// </summary>
        public static System.Security.SecureString ToSecureString(this string value)
        {
            var secure = new System.Security.SecureString();
            foreach (var c in value)
                secure.AppendChar(c);
            return secure;
        }

        /// <summary>
        /// Indicates if source pattern is similar with the pattern. Supports only * wildcard
        /// </summary>
        /// <param name="source">String to be matched</param>
        /// <param name="pattern">String to be matched with</param>
        /// <returns></returns>
        public static bool Like(this string source, string pattern)
        {
            // A blank source or pattern never matches, even when both are blank.
            if (string.IsNullOrWhiteSpace(source) || string.IsNullOrWhiteSpace(pattern))
            {
                return false;
            }
            if (pattern.Contains("*"))
            {
                // All regex syntax is escaped first, then each escaped * turns back into .*; the
                // anchors force a whole-string match, so "ab*" matches "ABC" but not "xabc".
                string converted = string.Format("^{0}$", Regex.Escape(pattern).Replace("\\*", ".*"));
                return Regex.IsMatch(source, converted, RegexOptions.IgnoreCase);
            }
            // Without a wildcard this is an exact, case-insensitive ordinal comparison.
            return string.Equals(source, pattern, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Quotes the string and returns its value if is wrapped in double quotes
        /// </summary>
        /// <param name="str">String to quote</param>
        /// <returns></returns>
        public static string QuoteIfPossible(this string str)
        {
            // Null or blank input becomes an empty pair of quotes.
            if (string.IsNullOrWhiteSpace(str))
            {
                return "\"\"";
            }
            str = str.Trim();
            // Only the two ends are checked, so a lone " counts as wrapped and is returned
            // unchanged.
            if (!str.StartsWith("\"") || !str.EndsWith("\""))
            {
                return "\"" + str + "\"";
            }
            return str;
        }

        /// <summary>
        /// Checks if a provided string contains another string using the provided StringComparison method.
        /// </summary>
        /// <param name="source">String to look in.</param>
        /// <param name="toCheck">String to detect.</param>
        /// <param name="comp">Comparison type.</param>
        /// <returns></returns>
        public static bool Contains(this string source, string toCheck, StringComparison comp)
        {
            // Null on either side returns false instead of throwing.
            if (source == null || toCheck == null)
            {
                return false;
            }
            return source.IndexOf(toCheck, comp) >= 0;
        }

    }
}
