/*
 * Immutable holder for the source id and test indicator, exported to MEF as IPrcsParams.
 * FCProcessor fills it from Config.SrcID and Config.TestInd.
 */
using System.ComponentModel.Composition;

namespace Sollavo.Taxes.BankProducts.WELSAVO
    {
    [Export(typeof(IPrcsParams))]
    public class PrcsParmsParams : IPrcsParams
        {
        public PrcsParmsParams(string srcID, string testInd)
            {
            this.SrcID = srcID;
            this.TestInd = testInd;
            }


        #region IPrcsParams Members

        public string SrcID { get; private set; }

        public string TestInd { get; private set; }

        #endregion
        }
    }
