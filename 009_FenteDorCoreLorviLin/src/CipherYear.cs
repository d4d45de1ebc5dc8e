/*
 * Names a choice between the current and prior year, visible to COM.
 */
namespace FenteDor.Core.LorviLin
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("CD4A141F-64F7-40ff-B179-61A32154181D")]
    public enum CipherYear
    {
        Current,
        PriorYear,
        /// <summary>
        /// Aliases Current, so both names share the value zero.
        /// </summary>
        Default = Current,
    }
}
