/*
 * Immutable user id and password pair, exported to MEF under its own class type. FCProcessor
 * builds one per call from Config and shares it across all three transactions.
 */
using System.ComponentModel.Composition;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{
    [Export(typeof(SecurityParams))]
    public class SecurityParams : ISecurityParams
    {
        public SecurityParams(string usrId, string pwd)
        {
            this.UsrID = usrId;
            this.Pwd = pwd;
        }


        #region IFCSECURITY Members

        public string UsrID { get; private set; }

        public string Pwd { get; private set; }

        #endregion
    }
}
