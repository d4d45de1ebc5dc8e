/*
 * Resolves form and sheet presentations through callbacks supplied at construction. The form
 * callback is required. The sheet callback is optional, and without it sheets are looked up by
 * name in the form's Sheets collection.
 */
using System;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class PresentationModelServices : IPresentationModelServices
    {
        private readonly Func<FormMasterId, IFormPresentation> _getFormPresentation;
        private readonly Func<FormMasterId, string, ISheetPresentation> _getSheetPresentation;

        public PresentationModelServices(Func<FormMasterId, IFormPresentation> getFormPresentation, Func<FormMasterId, String, ISheetPresentation> getSheetPresentation = null)
        {
            _getFormPresentation = getFormPresentation;
            _getSheetPresentation = getSheetPresentation;
        }

        public IFormPresentation GetFormPresentation(FormMasterId id)
        {
            return _getFormPresentation(id);
        }

        public ISheetPresentation GetSheetPresentation(FormMasterId formId, string sheetName)
        {
            // Without a sheet callback, the form callback is used instead; an unknown form gives
            // null rather than an exception.
            if (_getSheetPresentation == null)
            {
                var form = _getFormPresentation(formId);
                return form == null ? null : form.Sheets.GetItem(sheetName);
            }
            return _getSheetPresentation(formId, sheetName);
        }
    }
}
