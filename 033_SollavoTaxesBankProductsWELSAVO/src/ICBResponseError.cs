using System.Runtime.InteropServices;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{
    /// <summary>
    /// One error entry from the reply. A success is reported as the number '0' with the text
    /// 'SUCCESS'.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("0CE4FE86-FDF4-4092-B07F-E6DF78E68349")]
    [ComVisible(true)]
    public interface ICBResponseError
    {
        /// <summary>
        /// Ex: CB
        /// </summary>
        [DispId(1)]
        string ApplicationId {get;}

        /// <summary>
        /// Ex: 10018 or '0'
        /// </summary>
        [DispId(2)]
        string ErrorNumber {get;}

        /// <summary>
        /// Ex: Transaction cancelled, not sent... or 'SUCCESS'
        /// </summary>
        [DispId(3)]
        string ErrorText {get;}

        /// <summary>
        /// Ex: W
        /// </summary>
        [DispId(4)]
        string ErrorIndicator {get;}

        /// <summary>
        /// Ex: CW010001 or '0'
        /// </summary>
        [DispId(5)]
        string ElementTag {get;}
    }
}
