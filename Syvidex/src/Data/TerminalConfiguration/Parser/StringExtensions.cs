/*
 * String helpers used while parsing: capitalising the first letter, and a lenient conversion to
 * bool.
 */
using System;

namespace Syvidex.Data.TerminalConfiguration.Parser {
    internal static class StringExtensions {
        internal static string FirstLetterToUpper(this string str) {
            if (str == null) {
                return null;
            }

            // Single-character and empty strings skip this branch and take the ToUpper path below.
            if (str.Length > 1) {
                return char.ToUpper(str[0]) + str.Substring(1);
            }

            return str.ToUpper();
        }

        /// <summary>
        /// Tries true/false text first, then a number where any nonzero value is true, so "2" gives
        /// true. Anything else, null included, gives false.
        /// </summary>
        internal static bool ToBoolean(this string str) {
            try {
                return Convert.ToBoolean(str);
            } catch {
            }

            try {
                return Convert.ToBoolean(Convert.ToInt32(str));
            } catch {
            }

            return false;
        }
    }
}
