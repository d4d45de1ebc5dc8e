/*
 * Declares presentation lookups: a form presentation by form master id, and a sheet presentation
 * by form master id and sheet name.
 */
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public interface IPresentationModelServices
    {
        IFormPresentation GetFormPresentation(FormMasterId id);
        ISheetPresentation GetSheetPresentation(FormMasterId formId, string sheetName);
    }
}
