/*
 * Pairs a visible cell's layout info with the matrix cell presentation shown in it, and exposes
 * both read-only exactly as they were given at construction.
 */
namespace Sollavo.Runtime.Presentation.Layout {
    using Core.Layout;

    public class MatrixCellPresentationCellInfo {
        private readonly IMatrixCellPresentation _cellPresentation;
        private readonly VisibleCellInfo _layout;

        public MatrixCellPresentationCellInfo(VisibleCellInfo cellInfo, IMatrixCellPresentation cellPresentation) {
            _layout = cellInfo;
            _cellPresentation = cellPresentation;
        }

        public IMatrixCellPresentation Presentation {
            get {
                return _cellPresentation;
            }
        }

        public VisibleCellInfo Layout {
            get {
                return _layout;
            }
        }
    }
}
