using System;
using System.Reactive;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.UI.ViewModel.Sheet;

namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// Tells whether a row or column of a sheet view shows; a hidden one is laid out with no size.
    /// </summary>
    public interface IRowColVisibilityResolver : IDisposable
    {
        bool GetIsVisible(MatrixAxis axis, int index);

        /// <summary>
        /// Fires when a watched cell changed, so visibility must be read again.
        /// </summary>
        IObservable<Unit> RedrawRequired { get; }

        void HandleRowColVisibility(IUniformId uniformId, MatrixAxis matrixAxis, BindingAction action);
    }
}
