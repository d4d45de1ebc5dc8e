using System;
using System.Runtime.InteropServices;
using System.ComponentModel.Composition;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{
    /// <summary>
    /// COM-visible input for a new card account. The implementation truncates each value to a fixed
    /// length.
    /// </summary>
    [Guid("7E266584-AE31-479C-9112-898C6993103F")]
    [ComVisible(true)]
    public interface ICBNewAccount
    {
        /// <summary>
        /// Last Name
        /// </summary>
        string E130023 {get;set;}

        /// <summary>
        /// First Name
        /// </summary>
        string E130024 { get;set;}

        /// <summary>
        /// Card Name - Line 1
        /// </summary>
        string E130025 { get;set;}

        /// <summary>
        /// Physical address line 1
        /// </summary>
        string E130029 { get;set;}

        /// <summary>
        /// City
        /// </summary>
        string E130031 { get;set;}

        /// <summary>
        /// State
        /// </summary>
        string E130032 { get;set;}

        /// <summary>
        /// Zip
        /// </summary>
        string E130034 { get;set;}

        /// <summary>
        /// Valid values: Y for backup card. N for primary card
        /// </summary>
        string E130102 { get;set;}

        /// <summary>
        /// SSN
        /// </summary>
        string E130145 { get;set;}

        /// <summary>
        /// DOB in yyMMdd<br />
        /// </summary>
        string E130147 { get;set;}
    }
}
