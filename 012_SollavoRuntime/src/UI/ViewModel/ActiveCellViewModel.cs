/*
 * Presents the sheet's currently selected model element to the UI. It reads every value live from
 * the SheetViewModel on each access and caches nothing. IsValid depends only on whether a model
 * cell is selected. When none is, the getters return neutral fallbacks: null metadata,
 * RuntimeValue.Unset, false or an empty string. ViewLocation, Cell and Presentation pass straight
 * through without that check.
 */
using Sollavo.Core.Metadata;
using Sollavo.Core.Model;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.UI.ViewModel.Sheet;

namespace Sollavo.Runtime.UI.ViewModel
{
    public class ActiveCellViewModel : ViewModelBase, IActiveCellViewModel
    {
        private readonly SheetViewModel _sheetView;
        
        public ActiveCellViewModel(SheetViewModel sheetView)
        {
            _sheetView = sheetView;
        }

        public IMetadata Metadata
        {
            get
            {
                return IsValid ? _sheetView.SelectedActiveModelElement.Metadata : NullMetadata.Singleton;
            }
        }

        public RuntimeValue EnteredValue
        {
            get
            {
                return IsValid ? _sheetView.SelectedActiveModelElement.EnteredValue : RuntimeValue.Unset;
            }
        }

        public RuntimeValue CalculatedValue
        {
            get
            {
                return IsValid ? _sheetView.SelectedActiveModelElement.CalculatedValue : RuntimeValue.Unset;
            }
            // Unlike the getter, the setter does not consult IsValid and writes straight to the
            // selected element.
            set 
            {
                _sheetView.SelectedActiveModelElement.CalculatedValue = value;
            }
        }

        public RuntimeValue Value
        {
            get
            {
                return IsValid ? _sheetView.SelectedActiveModelElement.Value : RuntimeValue.Unset;
            }
            // Like CalculatedValue, this setter skips the IsValid check that its getter uses.
            set
            {
                _sheetView.SelectedActiveModelElement.Value = value;
            }
        }

        public bool IsOverridden
        {
            get
            {
                return IsValid && _sheetView.SelectedActiveModelElement.IsOverridden;
            }
        }

        public bool IsCalculated
        {
            get
            {
                return IsValid && _sheetView.SelectedActiveModelElement.IsCalculated;
            }
        }

        /// <summary>
        /// After the override is cleared, EditsOccurred on the sheet is reset to false. When no
        /// cell is selected, nothing happens.
        /// </summary>
        public void ClearOverride()
        {
            if (IsValid)
            {
                _sheetView.SelectedActiveModelElement.ClearOverride();
                _sheetView.EditsOccurred = false;
            }
        }

        public IUniformId ViewLocation
        {
            // Read from the sheet selection's active cell, independent of IsValid.
            get { return _sheetView.Selection.ActiveCell.UniformId; }
        }

        public ICellBase Cell
        {
            get { return _sheetView.SelectedActiveModelCell; }
        }

        public ICellPresentation Presentation
        {
            get { return _sheetView.SelectedCellPresentation; }
        }

        public string FormattedText 
        {
            get { return IsValid ? _sheetView.SelectedActiveModelElement.Value.AsString : string.Empty; }
        }

        /// <summary>
        /// Validity is judged by the selected model cell. Yet most members then read from
        /// SelectedActiveModelElement.
        /// </summary>
        public bool IsValid
        {
            get 
            {
                return _sheetView.SelectedActiveModelCell != null;
            }
        }
    }
}
