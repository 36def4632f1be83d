using System;
using System.Collections.Generic;


namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
   /// <summary>
    /// Custom equality comparer functions for strings that may ignore
    /// any whtspace in the comparison and treats any sequence of whitespace
    /// as identical
    /// </summary>
    public class IgnoreWhiteSpaceComparer : IEqualityComparer<string>
    {
        #region Singleton Pattern

        // Singleton instance of the comparer for use across the application.
        private static IgnoreWhiteSpaceComparer _instance;
        
        /// <summary>
        /// Get function for the singleton instance of the comparer class
        /// </summary>
        public static IgnoreWhiteSpaceComparer Instance
        {
            // Lazy creation is not locked. The comparer holds no state, so an extra instance
            // created by two threads at once behaves the same.
            get { return _instance ?? (_instance = new IgnoreWhiteSpaceComparer()); }
        }

        #endregion

        /// <summary>
        /// Determines whether the specified objects are equal.
        /// Any blocks of whitespace within the string are treated as 
        /// equal in length and any leading or trailing whitespace is discarded 
        /// before the equality algorithm is ran.
        /// </summary>
        /// <param name="strx">The first string to compare.</param>
        /// <param name="stry">The second string to compare.</param>
        /// <returns>
        /// true if the specified objects are equivalent; otherwise, false.
        /// </returns>
        public bool Equals(string strx, string stry)
        {
            // Null counts as equal to null, empty or whitespace-only strings.
            if (strx == null)
                return string.IsNullOrWhiteSpace(stry) ? true : false;

            if (stry == null)
                return string.IsNullOrWhiteSpace(strx) ? true : false;

            // After trimming, both strings start and end with non-whitespace, so the skips below
            // always stop on a real character.
            strx = strx.Trim();
            stry = stry.Trim();
            int xindex = 0;
            int yindex = 0;
            while (xindex < strx.Length && yindex < stry.Length)
            {
                char ianC = strx[xindex];
                char spotC = stry[yindex];
                // Skips a whitespace run but never past the last index, so ianC stays readable.
                // Whitespace is ignored completely, so "a b" equals "ab".
                while (char.IsWhiteSpace(ianC) && xindex < strx.Length - 1)
                    ianC = strx[++xindex];

                while (char.IsWhiteSpace(spotC) && yindex < stry.Length - 1)
                    spotC = stry[++yindex];

                if ((xindex == strx.Length-1) && (yindex < stry.Length-1))
                {
                    for (int i = yindex+1; i < stry.Length; i++)
                    {
                        if (!char.IsWhiteSpace(stry[i]))
                            return false;
                    }
                    return true;
                }
              
                if (xindex < strx.Length-1 && yindex == stry.Length-1)
                {
                    for (int i = xindex + 1; i < strx.Length; i++)
                    {
                        if (!char.IsWhiteSpace(strx[i]))
                            return false;
                    }
                    return true;
                }

                // Invariant lowering keeps the comparison the same under every culture.
                ianC = char.ToLowerInvariant(ianC);
                spotC = char.ToLowerInvariant(spotC);
                if (ianC != spotC) return false;
                xindex++;
                yindex++;
            } 

            // Once one string is exhausted, any remainder of the other must be whitespace for the
            // strings to match.
            while(xindex < strx.Length )
            {
                if (!char.IsWhiteSpace(strx[xindex]) ) return false;            
                xindex++;
            }
            while( yindex < stry.Length )
            {
                if (!char.IsWhiteSpace(stry[yindex])) return false;
                yindex++;
            }
            return true;
        }

        /// <summary>
        /// Returns a hash code for the specified object.
        /// </summary>
        /// <param name="obj">The String for which a hash code is to be returned.</param>
        /// <returns>A hash code for the specified object.</returns>
        public Int32 GetHashCode(string obj)
        {
            // Null, empty and whitespace-only strings are equal, so they share the hash that sets
            // give null.
            if (string.IsNullOrWhiteSpace(obj))
                return 0;

            int result = 17;
            for (var i = 0; i < obj.Length; i++)
            {
                char c = obj[i];
                // Whitespace is skipped and letters are lowered, so strings that differ only in
                // spacing or case hash alike, as Equals requires. For example, " Foo  Bar" and
                // "foobar" give the same hash.
                if( !char.IsWhiteSpace(c) )
                    result = result*23 + char.ToLowerInvariant(c).GetHashCode();
            }
            return result; 
        }
    }
}
