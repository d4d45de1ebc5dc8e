/*
 * Holds one application message from a service response as an error record. Create is the only way
 * to set its five values, since every setter is private, and CBRequestResponse uses it both for
 * the generic communication error and for copied application messages.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Sollavo.Taxes.BankProducts.WELSAVO.Proxy;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("69A7DAE6-6988-4584-867D-DC5BA23CA61A")]
    public class CBResponseError : ICBResponseError
    {

        public static CBResponseError Create(string appId, string errNum, string errTxt, string errInd, string msgElement)
        {
            return new CBResponseError { ApplicationId = appId, ErrorNumber = errNum, ErrorText = errTxt, ErrorIndicator = errInd, ElementTag = msgElement };
        }

        #region ICBResponseError Implementation

        public string ApplicationId { get; private set; }
        public string ErrorNumber { get; private set; }
        public string ErrorText { get; private set; }
        public string ErrorIndicator { get; private set; }
        public string ElementTag { get; private set; }

        #endregion
    }
}
