/*
 * Holds the cell shown in the formula bar and turns it into the bar's Text: a formula is shown
 * with a leading "=", and any other cell shows its value, with dates shortened. It hands a
 * FormulaBarUiEventHandler to the base class, which then handles the bar's input.
 */
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.UI.Views.Interactivity;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime
{
    public class FormulaBarViewModel : TextEditViewModelBase<FormulaBarViewModel>
    {
        #region Constructors

        public FormulaBarViewModel(SheetViewModel sheet)
            : base(sheet, new FormulaBarUiEventHandler())
        {}

        #endregion

        #region Public properties

        public ICellBase Cell
        {
            get => _cell;
            // Text is computed only when Cell is assigned, so later changes to the cell's formula
            // or value do not appear until Cell is set again.
            set
            {
                _cell = value;
                if (_cell != null)
                {
                    Text = string.IsNullOrEmpty(_cell.Formula)
                        ? GetValueText()
                        : GetFormulaText();
                }
                else
                {
                    Text = "<UNBOUND CELL>";
                }

                OnPropertyChanged("Cell");
            }
        }

        #endregion

        #region Private fields

        private ICellBase _cell;

        #endregion

        #region Private methods

        private string GetValueText()
        {
            RuntimeValue v = _cell.Value;
            // Dates use ToShortDateString in the current culture, which drops the time part. Every
            // other value uses AsString.
            return v.IsDateTime
                ? v.AsDateTime.ToShortDateString() 
                : v.AsString;
        }

        private string GetFormulaText()
        {
            // The stored formula has no leading "=": for example, "A1+1" is shown as "=A1+1".
            return "=" + _cell.Formula;
        }

        #endregion
    }

}
