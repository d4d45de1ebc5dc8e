/*
 * Decides whether sheet rows and columns are shown, based on the values of bound backing cells.
 * Each row or column index on each axis maps to a runtime element resolved from a binding path.
 * Those elements' cells are watched through a cell observable, and any update to a watched cell
 * emits a bare redraw signal. The constructor binds every row/column binding the presentation
 * already has. HandleRowColVisibility then adds or drops watches for single bound cells.
 * GetIsVisible reads the mapped element's current value on demand.
 */
extern alias Interactive;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Sollavo.Core;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Structure.Forms.Active;
using EnumerableEx = Interactive::System.Linq.EnumerableEx;

namespace Sollavo.Runtime.UI.ViewModel.Sheet {
    public class RowColVisibilityResolver : IRowColVisibilityResolver, IDisposable {
        private readonly ICalcModelAdaptor _calcModelAdaptor;
        private readonly ICellObservable<ICellBase> _cellRequiresRefresh;
        private readonly IDisposable _cellRequiresRefreshSubscription;
        private readonly ILayedOutCellResolver _layedOutCellResolver;
        private readonly Subject<Unit> _redrawRequired = new Subject<Unit>();
        private readonly ISheetPresentation _sheetPresentation;
        /// <summary>
        /// The outer key is the axis and the inner key is the row or column index. A later binding
        /// for the same axis and index replaces the earlier element.
        /// </summary>
        private readonly Dictionary<MatrixAxis, Dictionary<int, IRuntimeElement>> _visibilityElements =
            new Dictionary<MatrixAxis, Dictionary<int, IRuntimeElement>>();

        private bool _disposed;

        public RowColVisibilityResolver(ISheetPresentation sheetPresentation, ICalcModelAdaptor calcModelAdaptor,
                                        ILayedOutCellResolver layedOutCellResolver) {
            _sheetPresentation = sheetPresentation;
            _calcModelAdaptor = calcModelAdaptor;
            _layedOutCellResolver = layedOutCellResolver;

            _cellRequiresRefresh = calcModelAdaptor.CreateCellObservable();
            // Every watched cell update becomes a redraw request, whichever cell changed.
            _cellRequiresRefreshSubscription = _cellRequiresRefresh.Subscribe(SetRefreshRequiredBecauseOfUpdate);

            BindAndWatchElements(_sheetPresentation.RowColBindings);
        }

        public IObservable<Unit> RedrawRequired {
            get { return _redrawRequired; }
        }

        public bool GetIsVisible(MatrixAxis axis, int index) {
            // Even a pure lookup creates an empty inner map for an axis the first time that axis
            // is queried.
            var visElements = _visibilityElements.GetOrAdd(axis, () => new Dictionary<int, IRuntimeElement>());

            var visElementResult = visElements.TryFind(index);

            if (!visElementResult.IsSuccess) return true;
            var value = visElementResult.Value.Value;

            if (value.IsError) {
                //assumed visible until proven otherwise
                return true;
            }

            // A boolean value means "hidden": true hides the row or column and false shows it.
            if (value.IsBool) return !value.AsBool;

            // Other non-error values are read as strings. Only the two exact markers hide, and any
            // other text leaves the row or column visible.
            switch (value.AsString) {
                case "HIDEROW":
                    //this architecture does not discriminate between rows that are
                    //hidden because of a visibility of zero, or because of the row height is
                    //less than the minimum supported height
                    return false;
                case "HIDECOL":
                    return false;
                default:
                    return true;
            }
        }

        public void HandleRowColVisibility(IUniformId uniformId, MatrixAxis matrixAxis, BindingAction action) {
            var firstLayedoutCell = _layedOutCellResolver
                .FindCellsByBoundId(uniformId)
                .FirstOrDefault();

            // Only the first laid-out cell bound to the id is used. If it is not a matrix cell, or
            // none exists, the call does nothing.
            var lmc = firstLayedoutCell as LayedOutMatrixCell;
            if (lmc == null) return;

            var mpos = lmc.Range.UpperLeftCell;
            var bindingId = lmc.ResolvedBindingId;
            // The index comes from the range's upper-left cell. For a range starting at row 4,
            // column 2, a Row axis uses 4 and a Column axis uses 2.
            var index = matrixAxis == MatrixAxis.Row
                            ? mpos.Row
                            : mpos.Column;

            var bindingData = new RowColVisibilityBinding(matrixAxis, index, bindingId);

            switch (action) {
                case BindingAction.Watch:
                    _sheetPresentation.AddRowColVisibilityBinding(bindingData);
                    BindAndWatchElement(bindingData);
                    break;
                case BindingAction.UnWatch:
                    // Unwatching only stops update notifications for the resolved binding id. The
                    // element stored for that index stays in the visibility map, so GetIsVisible
                    // keeps reading it.
                    UnWatchElement(bindingId);
                    break;
            }
        }

        #region IDisposable Members
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        ~RowColVisibilityResolver() {
            Dispose(false);
        }

        private void Dispose(bool disposing) {
            if (_disposed) return;

            // The finalizer path skips the subscription, because other managed objects may already
            // be finalized. The flag makes repeated Dispose calls no-ops.
            if (disposing) _cellRequiresRefreshSubscription.Dispose();
            _disposed = true;
        }

        private IUniformId BindElement(RowColVisibilityBinding bindingData) {
            ICellBase backingCell;
            var id = _calcModelAdaptor.ResolveBackingCell(bindingData.BindingPath, out backingCell);

            // When the path does not resolve, nothing is stored, and that null id is filtered out
            // before watching.
            if (id != null) {
                var visElements = _visibilityElements.GetOrAdd(bindingData.Axis, () => new Dictionary<int, IRuntimeElement>());
                visElements[bindingData.Index] = backingCell;
            }

            return id;
        }

        private void BindAndWatchElement(RowColVisibilityBinding bindingData) {
            // Wraps the single binding in a one-element sequence so it reuses the batch path.
            BindAndWatchElements(EnumerableEx.Return(bindingData));
        }

        private void BindAndWatchElements(IEnumerable<RowColVisibilityBinding> bindingData) {
            // Select is lazy. BindElement, and its writes to the visibility map, run only as
            // StartWatching enumerates this sequence.
            _cellRequiresRefresh.StartWatching(bindingData.Select(BindElement)
                                                          .WhereNotNull());
        }

        /// <summary>
        /// Stop tracking the binding located at the specified uniformId.
        /// </summary>
        /// <param name="id">The uniformId that identifies a specific runtime element binding.</param>
        private void UnWatchElement(IUniformId id) {
            _cellRequiresRefresh.StopWatching(EnumerableEx.Return(id));
        }


        private void SetRefreshRequiredBecauseOfUpdate(ICellBase cell) {
            _redrawRequired.OnNext(Unit.Default);
        }
    }
}
