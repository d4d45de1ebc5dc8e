/*
 * Lets callers observe changes to matrix cell presentations within a set of ranges. Each
 * observable is reference counted. On its first connection it registers every one of its ranges
 * with the shared watcher, and on disconnection it removes itself. NotifyCellChanged pushes a
 * changed cell to the observable's subscribers.
 */
namespace Sollavo.Runtime.Presentation.Standard {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Core.Matrix;
	using Structure.Forms.Active;

    public class MatrixCellPresentationObservable : RefCountSubjectBase<IMatrixCellPresentation> {
		private readonly MatrixCellPresentationWatcher _watcher;
		private readonly IEnumerable<MatrixRange> _ranges;

		public MatrixCellPresentationObservable(MatrixCellPresentationWatcher watcher, IEnumerable<MatrixRange> ranges) {
			_watcher = watcher;
			// The ranges are copied to a list, so later changes to the caller's sequence don't
			// alter what gets registered.
			_ranges = ranges.ToList();
		}

		protected override void OnConnect() {
			foreach (var toRange in _ranges) {
				_watcher.Add(toRange, this);
			}
		}

		protected override void OnDisconnect() {
			_watcher.Remove(this);
		}

		public void NotifyCellChanged(IMatrixCellPresentation cell) {
			OnNext(cell);
		}
	}

	public class MatrixCellPresentationWatcher : MatrixRangeSetWithDataList<MatrixCellPresentationObservable> {
		public MatrixCellPresentationWatcher(Action<MatrixRange> onRangeAdded, Action<MatrixRange> onRangeRemoved)
			: base(false, onRangeAdded, onRangeRemoved) {
		}

		public MatrixCellPresentationWatcher()
			: base(false) {
		}

		public IObservable<IMatrixCellPresentation> GetMatrixCellPresentationObservable(IEnumerable<MatrixRange> toWatch) {
			return new MatrixCellPresentationObservable(this, toWatch);
		}
	}
}
