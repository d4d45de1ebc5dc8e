using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    /// <summary>
    /// Presentations as the form masters of a repository store them: each call loads the master's
    /// form presentation anew; an unknown master gives null.
    /// </summary>
    public partial class DefaultPresentationModelServices : PresentationModelServices
    {
        public DefaultPresentationModelServices(IFormMasterRepository repository)
            : base(id => repository.Masters.GetItem(id)?.LoadFormPresentation())
        {
        }
    }
}
