using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax
{
    ///
    /// Represents an object used to perform diagnostics. Enables dynamic binding
    /// of diagnostics in .NET.
    /// 
    [ComVisible(true), Guid("c8d650a2-ebfd-4cfc-ad78-0b820bee3991")]
    public interface IBinderDiagnostics
    {
        /// Performs diagnostics.
        /// <param name="binderAdaptor">Binder adaptor object.</param>
        ITaxBinderDiagnosticContext Diagnose(ITaxBinderAdaptor binderAdaptor);

         /// Performs IRS diagnostics.
        ITaxBinderDiagnosticContext DiagnoseIRS(ITaxBinderAdaptor binderAdaptor);

        /// Performs standalone diagnostics.
        ITaxBinderDiagnosticContext DiagnoseStandalone(ITaxBinderAdaptor binderAdaptor);

        /// Performs extension diagnostics.
        ITaxBinderDiagnosticContext DiagnoseExtension(ITaxBinderAdaptor binderAdaptor);
    }
}
