using System.Collections.Generic;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.UI.ViewModel
{
    /// <summary>
    /// Defines an interface for retrieving data about view descriptions that are
    /// part of one of the active stylesheets for a form (FormMaster).
    /// </summary>
    public interface IAvailableSheetView
    {
        /// <summary>
        /// Gets an ISheetViewInfo instance that supplies data about a view description provided in
        /// a stylesheet.
        /// </summary>
        ISheetViewInfo ViewInfo { get; }

        /// <summary>
        /// Gets the view contexts within which it is valid to use the view based on the relative location of the stylesheet that
        /// defines the view.
        /// </summary>
        /// <remarks>A view description may be provided by a stylesheet that is associated with a FormMaster, a FormsetMaster (SheetMaster,
        ///  TablesetMaster, Profile) or at the root of a Formset (Address).</remarks>
        IEnumerable<IUniformId> AvailableContexts { get; }
    }
}
