namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Extensions
{
    using System;
    using System.Text.RegularExpressions;

    /// <summary>Provides extension methods for String class.</summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Checks whether a string contains only letters and digits.
        /// </summary>
        /// <param name="stringToCheck">The string to check.</param>
        /// <returns>
        /// 	<c>true</c> if the string contains only letters and digits; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAlphaNumericOnly(this string stringToCheck)
        {
            // The * quantifier means an empty string returns true. Only ASCII letters and digits
            // match, and a null string throws.
            Regex regEx = new Regex(@"^[a-zA-Z0-9]*$");
            return regEx.IsMatch(stringToCheck);
        }

        /// <summary>
        /// Determines whether the specified string is a valid ASCII string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if the specified string is a valid ASCII string; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAscii(this String value)
        {
            // Looks for any character outside 0x00 to 0x7F; an empty string has none and counts as
            // ASCII.
            Match match = Regex.Match(value, @"[^\x00-\x7F]");

            return !match.Success;
        }

        /// <summary>
        /// Determines whether the specified string is a valid ASCII Extended string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if the specified string is a valid ASCII Extended string; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAsciiOrExtended(this String value)
        {
            // Same check with the Latin-1 upper bound of 0xFF.
            Match match = Regex.Match(value, @"[^\x00-\xFF]");

            return !match.Success;
        }
    }
}
