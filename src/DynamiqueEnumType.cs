/*
 * Describes an enumeration-like value that carries a number, a display text and a name, and offers
 * two comparisons: a loose one that matches names by containment and a strict one that needs equal
 * value and identical name.
 */
using System;
using System.Linq;

using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;


namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    public class DynamiqueEnumType : IEquatable<DynamiqueEnumType>
    {
        public int Value { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public GlobalObject<String> Text { get; set; }

        public String Name { get; set; }

        /// <summary>
        /// Matches when either name contains the other, so "Run" equals "RunMode" whatever the
        /// Values are; a null or empty name on either side never matches, not even against itself.
        /// </summary>
        public bool Equals(DynamiqueEnumType other)
        {
            return 
                other != null                
                && (!string.IsNullOrEmpty(Name)
                && !string.IsNullOrEmpty(other.Name)
                && (Name.Equals(other.Name) || Name.Contains(other.Name) || (other.Name.Contains(Name))));
        }

        /// <summary>
        /// Strict match: "Run" and "RunMode" differ here, and so do equal names with different
        /// Values.
        /// </summary>
        public bool IsSame(DynamiqueEnumType other)
        {
            return other != null
                && (Value == other.Value)
                && (!string.IsNullOrEmpty(Name)
                && !string.IsNullOrEmpty(other.Name) 
                && Name.Equals(other.Name));
        }
    }
}
