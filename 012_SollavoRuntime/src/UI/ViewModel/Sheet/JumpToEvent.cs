using Microsoft.Practices.Composite.Presentation.Events;
using Sollavo.Core.Layout;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    /// <summary>
    /// Presentation event that is fired to navigate to a given uniformId
    /// </summary>
    public class JumpToEvent : CompositePresentationEvent<object>
    {
    }
}
