/*
 * Fluent helper that finds or creates forms, sheets and cells inside a formset, then sets or
 * inspects cell contents. The context keeps an active form, sheet and cell, and each level needs
 * the one above it: WithForm, then WithSheet, then WithCell, before SetValue, SetFormula or
 * ExecuteOnCellValue. Choosing a form clears the sheet and cell, choosing a sheet clears the cell,
 * and calling out of order throws FormsetBuilderException. Update runs on the formset before a
 * cell value is passed to an action and before Formset returns it.
 */
using Sollavo.Core;
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Values;
using Sollavo.Runtime.Calculation.Values;
using System;

namespace Sollavo.Runtime.Structure.Forms.Client
{
    /// <summary>
    /// Useful for test programming IFormset in a verbose style
    /// <example> Usage: FormsetBuilder.WithFormset(mFormset.Object).WithForm("f1").WithSheet("s1").WithCell("R1C1").ExecuteOnCellValue(value => value.ChangeTypeShouldSucceed(EnhancedRuntimeType.Number, 10.0)); </example>
    /// </summary>
    public static class FormsetBuilder
    {
        public static BuildContext WithFormset(IFormset formset)
        {
            return new BuildContext(formset);
        }

        public static BuildContext WithFormset(IFormsetFactory factory)
        {
            // Builds a new formset from the factory and starts the context on it.
            return new BuildContext(factory.Create());
        }

        public class BuildContext
        {
            /// <summary>
            /// The formset never changes after construction. The three active fields hold the
            /// current navigation position and may be null.
            /// </summary>
            private readonly IFormset _formset;
            private ICell _activeCell;
            private IForm _activeForm;
            private ISheet _activeSheet;

            public BuildContext(IFormset formset)
            {
                _formset = formset;
            }

            public IFormset Formset
            {
                get
                {
                    // Update runs on every read of this property, before the formset is returned.
                    _formset.Update();

                    return _formset;
                }
            }

            public BuildContext Id(Guid id)
            {
                // The Guid is converted to FormsetId through an explicit cast.
                _formset.Id = (FormsetId)id;

                return this;
            }

            public BuildContext WithCell(string cellPos)
            {
                if (_activeSheet == null)
                {
                    throw new FormsetBuilderException("WithCell({0}): You must call WithSheet to set a sheet context before calling WithCell".FormatWith(cellPos));
                }

                // Looks the cell up by its position text on the active sheet.
                _activeCell = _activeSheet.Cell(cellPos);

                return this;
            }

            public BuildContext WithCell(MatrixPos cellPos)
            {
                // Delegates to the string overload, passing the position's text form.
                return WithCell(cellPos.ToString());
            }

            public BuildContext SetValue(RuntimeValue value, int index = 0)
            {
                if (_activeCell == null)
                {
                    throw new FormsetBuilderException("SetValue({0}): You must call WithCell to set a cell context before calling SetValue".FormatWith(value.ToString()));
                }

                _activeCell.Value = value;

                return this;
            }

            public BuildContext SetFormula(string value, int index = 0)
            {
                if (_activeCell == null)
                {
                    throw new FormsetBuilderException("SetFormual({0}: You must call WithCell to set a cell context before calling SetFormula".FormatWith(value));
                }

                _activeCell.Formula = value;

                return this;
            }

            public BuildContext WithSheet(string sheetName)
            {
                if (_activeForm == null)
                {
                    throw new FormsetBuilderException("WithSheet({0}): You must call WithForm to set a form context before calling WithSheet.".FormatWith(sheetName));
                }

                // Reuses an existing sheet with this name and creates one otherwise. If both calls
                // give null, the builder throws below.
                _activeSheet = _activeForm.GetSheet(sheetName) ?? _activeForm.CreateSheet(sheetName);

                if (_activeSheet == null)
                {
                    throw new FormsetBuilderException("WithSheet({0}): Unable to find or create the named sheet.".FormatWith(sheetName));
                }

                // The previous cell belonged to the old sheet, so it is cleared and WithCell must
                // be called again.
                _activeCell = null;

                return this;
            }

            public BuildContext WithForm(string formName)
            {
                // Gets or creates the form. If both calls return null, _activeForm stays null and
                // a later WithSheet throws its out-of-order exception.
                _activeForm = _formset.GetForm(formName) ?? _formset.CreateForm(formName);
                _activeCell = null;
                _activeSheet = null;

                return this;
            }

            public BuildContext ExecuteOnCellValue(Action<RuntimeValue> action)
            {
                if (_activeCell == null)
                {
                    throw new FormsetBuilderException("ExecuteOnCellValue(action): You must call WithCell to set a cell context before calling ExecuteOnCellValue");
                }

                // Update runs first, so the action receives the cell value as it stands after
                // Update on the formset.
                _formset.Update();

                action(_activeCell.Value);

                return this;
            }
        }
    }
}
