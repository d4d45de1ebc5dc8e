/*
 * Handles keys and clicks in the formula bar. Enter commits the edit, Escape cancels it, and Tab
 * commits and then passes the same key to the sheet's handler. F9 evaluates the selected part of
 * the formula and puts the result text in place of the selection. A left click starts editing if
 * it is not already in progress.
 */
using System.Windows;
using System.Windows.Input;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor;
using Sollavo.Runtime.UI.ViewModel;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime;
using Sollavo.Runtime.UI.ViewModel.Sheet.Interactivity;

namespace Sollavo.Runtime.UI.Views.Interactivity
{
    public class FormulaBarUiEventHandler :
        SheetUiEventHandlerWithFocus<FormulaBarViewModel>
    {
        #region Public Methods

        public override void PreviewKeyDown(FormulaBarViewModel context, KeyEventArgs e)
        {
            SheetViewModel sheet = context.Sheet;
            switch (e.Key)
            {
                case Key.Enter:
                    sheet.CommitEdit();
                    e.Handled = true;
                    break;
                case Key.Escape:
                    sheet.CancelEdit();
                    e.Handled = true;
                    break;
                case Key.Tab:
                    // The key is marked handled before the commit. The sheet's handler sees it
                    // only when the commit succeeds, so a failed commit leaves the bar as it is.
                    e.Handled = true;
                    if (sheet.CommitEdit())
                    {
                        sheet.SheetUiEventHandler.PreviewKeyDown(sheet, e);
                    }
                    break;
                case Key.F9:
                    HandlePartialFormulaEvaluation(sheet, context);
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Needs a non-empty selection, a bound cell, a FormsetAdapter formset and a navigable
        /// element for the cell. If any of these is missing, the method returns and the text stays
        /// unchanged.
        /// </summary>
        private void HandlePartialFormulaEvaluation(ISimpleSheetViewModel sheet, FormulaBarViewModel context)
        {
            if (context.SelectionLength == 0 || context.Cell == null)
            {
                return;
            }

            if (!(sheet.FormsetViewModel.Formset is FormsetAdapter adapted))
            {
                return;
            }

            IActiveFormset formset = adapted.Inner;
            if (!(formset.ResolveId(context.Cell.UniformId) is Core.UniformId.INavigableByUniformId from))
            {
                return;
            }

            IStandAloneFormula activeFormula = formset.CreateStandAloneFormula(context.Cell.UniformId);
            // Only the selected substring is parsed, into a stand-alone formula created for the
            // cell and evaluated against that cell's element. A parse failure leaves the text
            // untouched.
            if (!Sollavo.Runtime.Parser.Parser.Parse(formset.ParsingHost,from, activeFormula.CreateFormula(), context.Text.Substring(context.SelectionStart, context.SelectionLength)))
            {
                return;
            }

            RawValue evaluatedValue = activeFormula.Evaluate(from);
            Core.Result<string> textualValue = evaluatedValue.TryAsString;
            // A result that cannot be converted to a string leaves the text unchanged.
            if (textualValue.IsSuccess)
            {
                // For example, with Text "=SUM(A1:A2)*2", start 1, length 10 and result "7", Text
                // becomes "=7*2" and the selection becomes start 1, length 1, covering exactly the
                // inserted text.
                int oldStart = context.SelectionStart;
                int oldLength = context.SelectionLength;
                context.SelectionLength = 0;
                context.Text = context.Text.Substring(0, context.SelectionStart) +
                               textualValue.Value +
                               context.Text.Substring(context.SelectionStart + oldLength);
                context.SelectionStart = oldStart;
                context.SelectionLength = textualValue.Value.Length;
            }
        }

        public override void PreviewLeftButtonDown(FormulaBarViewModel context, MouseButtonEventArgs e, Point pt)
        {
            SheetViewModel sheet = context.Sheet;
            base.PreviewLeftButtonDown(context, e, pt);
            // Starts editing only when the sheet is not already in an edit, so an edit in progress
            // is not restarted.
            if (sheet.EditingState != EditingState.Editing)
            {
                sheet.BeginEdit(true);
            }
        }

        #endregion
    }
}
