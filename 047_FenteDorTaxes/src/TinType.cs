using System;
using System.Xml.Serialization;

namespace FenteDor.Taxes
{
    [Serializable]
    public enum TinType
    {
        /// <summary>
        /// Serialized as a number, so reordering members changes the meaning of stored data; add
        /// new kinds at the end.
        /// </summary>
        None, 	// Unknown or undefined
        Ssn, 	// Social Security Number
        Ein, 	// Employee Identification Number
        Atin,	// Adoption Taxpayer Identification Number
        Etin,	// Electronic Return Originator Number
        Itin	// Individual Taxpayer Identification Number
    }
}
