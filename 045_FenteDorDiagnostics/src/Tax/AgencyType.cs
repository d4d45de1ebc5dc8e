using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax
{
    /// Used to identify the different agency types.
    [ComVisible(true), Guid("5e3b372f-30c8-4c4d-8841-1f43957983e1")]
    public enum AgencyType
    {
        // IRS is a special agency with parent system, party list, 
        // and so on... We don't model them with Jurisdiction currently
        /// Represents IRS and its properties.
        Federal = 0,

        /// Represents State agency and its properties.
        State = 1,

        /// Represents any agency of a type Bank.
        Bank = 2,

        /// Represents an agency that is neither federal, state nor bank; it files through a third party.
        Other = 3
    }
}
