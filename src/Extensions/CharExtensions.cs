namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Extensions
{
    using System;

    /// <summary>
    /// Provides extension methods for Char structure.
    /// </summary>
    public static class CharExtensions
    {
        /// <summary>
        /// Determines whether the associated character is in the US ASCII encoding range.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <returns>
        /// True if the associated character is US ASCII encoding range (U+0000 through U+007F).
        /// Otherwise, False.
        /// </returns>
        public static bool IsAscii(this Char value)
        {
            // The lower bound always holds for a char; only the upper bound of 0x7F really limits
            // the result.
            return value >= '\u0000' && value <= '\u007F';
        }

        /// <summary>
        /// Determines whether the associated character is in the US ASCII Extended encoding range.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <returns>
        /// True if the associated character is US ASCII Extended encoding range (U+0000 through U+00FF).
        /// Otherwise, False.
        /// </returns>
        public static bool IsAsciiOrExtended(this Char value)
        {
            // Covers Latin-1, 0x00 to 0xFF; for example, 'é' (0xE9) passes and '€' (0x20AC) fails.
            return value >= '\u0000' && value <= '\u00FF';
        }
    }
}
