namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Extensions
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Extension class for BitArray object
    /// </summary>
    public static class BitArrayExtensions
    {
        /// <summary>
        /// Gets all the positions of bits with a specified value
        /// </summary>
        /// <param name="bitArray">Bit array to look value in</param>
        /// <param name="bitValue">Bit value to look for</param>
        /// <returns>An array of int : positions of all bits with the specified value</returns>
        public static int[] GetBitsPositionWithValue(this BitArray bitArray, bool bitValue)
        {
            // Positions come out in ascending order, which the first and last lookups below depend
            // on.
            List<int> positions = new List<int>();
            // An empty array gives an empty result. A null array throws, since no null check is
            // made.
            for (int i = 0; i < bitArray.Count; i++)
            {
                if (bitArray[i] == bitValue)
                {
                    positions.Add(i);
                }
            }

            return positions.ToArray();
        }

        /// <summary>
        /// Gets all the positions of true bits.
        /// </summary>
        /// <param name="bitArray">Bit array to look value in</param>
        /// <returns>An array of int : positions of all true bits</returns>
        public static int[] GetTrueBitsPosition(this BitArray bitArray)
        {
            // Thin wrapper that looks for set bits.
            return GetBitsPositionWithValue(bitArray, true);
        }

        /// <summary>
        /// Gets all the position of false bits.
        /// </summary>
        /// <param name="bitArray">Bit array to look value in</param>
        /// <returns>An array of int : positions of all false bits</returns>
        public static int[] GetFalseBitsPosition(this BitArray bitArray)
        {
            // Thin wrapper that looks for cleared bits.
            return GetBitsPositionWithValue(bitArray, false);
        }

        /// <summary>
        /// Gets the position of the first bit with the specified value
        /// </summary>
        /// <param name="bitArray">Bit array to look value in</param>
        /// <param name="bitValue">Bit value to look for</param>
        /// <returns>An int : position of the first bit with the specified value, or -1 if there is no bit with this value</returns>
        public static int GetFirstBitWithValue(this BitArray bitArray, bool bitValue)
        {
            int[] positions = bitArray.GetBitsPositionWithValue(bitValue);
            // Every position is collected before the first is chosen, so the whole array is always
            // scanned.
            return positions.Any() ? positions.First() : -1;
        }

        /// <summary>
        /// Gets the position of the last bit with specified value
        /// </summary>
        /// <param name="bitArray">Bit array to look value in</param>
        /// <param name="bitValue">Bit value to look for</param>
        /// <returns>An int : position of the last bit with specified value, or -1 if there is no bit with this value</returns>
        public static int GetLastBitWithValue(this BitArray bitArray, bool bitValue)
        {
            int[] positions = bitArray.GetBitsPositionWithValue(bitValue);
            // Returns -1 when there is no match; for example, on a 4-bit array of all false, a
            // search for true gives -1.
            return positions.Any() ? positions.Last() : -1;
        }
    }
}
