using System.Windows;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.Validation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using Sollavo.Core.Model;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    /// <summary>
    /// Base for the entries of a selection. By default an entry intersects no range, does nothing
    /// on a layout update and has a placeholder description. Subclasses override these.
    /// </summary>
    public abstract class SelectedItemViewModel : SheetViewModelElementBase
    {
        protected SelectedItemViewModel(SheetViewModel sheet) : base(sheet)
        {
        }

        /// <summary>
        /// Returns false unless overridden, so entries without a matrix range never match range
        /// queries.
        /// </summary>
        public virtual bool IntersectsRange(MatrixRange range)
        {
            return false;
        }

        /// <summary>
        /// Should be called after anything layout will change, so that bindings can update enough to resize.
        /// </summary>
        public virtual void UpdateLayout()
        {
        }

        public virtual string Description
        {
            get { return "<Need Desc>"; }
        }

        public abstract IUniformId UniformId { get; }
    }
}
