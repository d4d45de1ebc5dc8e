using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    /// <summary>
    /// Presentations as the form masters of a repository store them: each call loads the master's
    /// form presentation anew; an unknown master gives null.
    /// </summary>
    public partial class DefaultPresentationModelServices
    {
        private readonly IFormMasterRepository _repository;

        public DefaultPresentationModelServices(IFormMasterRepository repository)
        {
            _repository = repository;
        }

        public IFormPresentation GetFormPresentation(FormMasterId id)
        {
            var master = _repository.Masters.GetItem(id);
            return master == null ? null : master.LoadFormPresentation();
        }

        public ISheetPresentation GetSheetPresentation(FormMasterId formId, string sheetName)
        {
            var form = GetFormPresentation(formId);
            return form == null ? null : form.Sheets.GetItem(sheetName);
        }
    }
}
