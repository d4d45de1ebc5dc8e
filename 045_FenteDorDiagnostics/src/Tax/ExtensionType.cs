using System;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax
{
    /// This enumerates the types of extensions.
    [ComVisible(true), Guid("C9DE0BFA-8AE4-4052-A9A9-14CB768285CF")]
    public enum ExtensionType
    {
        ///<summary>IO-StateInterface to use this enum member to determine if tax return is an extension</summary>
        None = 0,

        ///<summary> Form 2350: Application for Extension of Time to File U.S. Income Tax Return </summary>
        Individual2350 = 1,

        ///<summary> Form 4868: Application for Automatic Extension of Time To File U.S. Individual Income Tax Return </summary>
        Individual4868 = 2,

        ///<summary> Form 7004: Application for Extension of Time to File Various Forms for Business Returns </summary>
        Business7004 = 3,

        ///<summary> Form NJ-630: Application for a New Jersey Partnership Filing Extension</summary>
        NewJersey1065 = 4,

        ///Form 8868: Application for Extension of Time To File an Exempt Organization Return
        ExemptOrg3Month = 5,

        //Form 8868: Application for Extension of Time To File an Exempt Organization Return - additional 3-month extension
        ExemptOrgAdditional3Month = 6
    }
}
