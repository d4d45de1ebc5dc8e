using System;

namespace Sollavo.iFirm.Client.Invoices
{
    ///<summary>
    ///Invoice presenter port.
    ///</summary>
    public interface IInvoicePresenter
    {
        ///<summary>
        ///Shows invoice editor.
        ///</summary>
        bool ShowInvoiceDialog(InvoiceDialogViewModel vm);

        ///<summary>
        ///Displays success.
        ///</summary>
        void ShowSuccess(string finalizedInvoicesUri);

        ///<summary>
        ///Displays error.
        ///</summary>
        void ShowError(Exception message);
    }
}
