using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Leads
{
    /// <summary>
	///Defines tax product items
	/// </summary>
	[ComVisible(true)]
    [Guid("A0F04EEF-81BF-4BBB-8A2B-80BA1E284BF7")]
    public enum TaxProductId
    {
        /// <summary>
        /// TWD
        /// </summary>
        TWD=1,

        /// <summary>
        /// ATXPayroll
        /// </summary>
        ATXPayroll = 2,

        /// <summary>
        /// TWO
        /// </summary>
        TWO = 3,

        /// <summary>
        /// IPO
        /// </summary>
        IPO = 4,

        /// <summary>
        /// ATXNextGen
        /// </summary>
        ATXNextGen = 5,

        /// <summary>
        /// TrustUS
        /// </summary>
        TrustUS = 6,

        /// <summary>
        /// HRB
        /// </summary>
        HRB = 7
    }
}
