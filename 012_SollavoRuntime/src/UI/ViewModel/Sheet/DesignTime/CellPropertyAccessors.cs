/*
 * Static get and commit pairs used at design time to read and edit properties of the sheet's
 * current selection. Most getters read one of three selection views on the SheetViewModel
 * (SelectedActiveModelCell, SelectedActiveModelElement or SelectedCellPresentation). When that
 * view is null, they return a marker string or a default value instead of failing. Commit and Set
 * methods take the edited value and return whether it was applied. The format setters build a
 * delta with a single field set, apply it to the presentation, and then restamp any existing
 * formatted text so its runs pick up the change.
 */
using System.Windows;
using System.Windows.Media;
using Sollavo.Core;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Calculation.ValueArray;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Delta;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Color = System.Windows.Media.Color;
using HorizontalAlignment = Sollavo.Runtime.Presentation.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime
{
    internal static class CellPropertyAccessors
    {
        /// <summary>
        /// GetValue, GetCalculatedValue, GetEnteredValue and GetFormattedValue return NoElement
        /// when no element is selected. GetArraySource and GetFormula return NoCell when no model
        /// cell is selected.
        /// </summary>
        private const string NoElement = "<NO ELEMENT>";
        private const string NoCell = "<NO CELL>";

        /// <summary>
        /// Describes where a table cell's values come from. It returns NoCell with no selected
        /// cell, an empty string for non-table values, and a placeholder when the raw value is some
        /// other value array. Otherwise it returns the canonical uniform id of the array's
        /// container.
        /// </summary>
        public static string GetArraySource(SheetViewModel sheet)
        {
            if (sheet.SelectedActiveModelCell == null)
            {
                return NoCell;
            }

            if (!sheet.SelectedActiveModelCell.Value.IsTable)
            {
                return string.Empty;
            }

            // The table value is unwrapped to its raw form so the array kind can be tested before
            // ActualValue casts it.
            var rawValue = sheet.SelectedActiveModelCell.Value.ToRawValue();
            if (!rawValue.IsCellDataArray())
            {
                return "<ValueArray>?";
            }

            var array = rawValue.ActualValue<ICellDataArray>();
            return array.ContainerUniformId.ToCanonicalString();
        }

        /// <summary>
        /// Returns false and ignores the text, so edits to this field are always reported as not
        /// applied.
        /// </summary>
        public static bool CommitArraySource(SheetViewModel sheet, string text)
        {
            return false;
        }

        /// <summary>
        /// Uses sheet.Selection.ActiveCell rather than the model-cell selection. Both the active
        /// cell and its UniformId must be non-null to get a canonical id.
        /// </summary>
        public static string GetViewPosition(SheetViewModel sheet)
        {
            if (sheet.Selection.ActiveCell == null || sheet.Selection.ActiveCell.UniformId == null)
            {
                return "<Nothing Selected>";
            }

            return sheet.Selection.ActiveCell.UniformId.ToCanonicalString();
        }

        /// <summary>
        /// Like CommitArraySource, this reports every edit as not applied.
        /// </summary>
        public static bool CommitViewPosition(SheetViewModel sheet, string text)
        {
            return false;
        }

        /// <summary>
        /// Writes the raw text to the element's Value, and any conversion happens in that setter.
        /// Returns false only when no element is selected.
        /// </summary>
        public static bool CommitValue(SheetViewModel sheet, string text)
        {
            if (sheet.SelectedActiveModelElement == null)
            {
                return false;
            }

            sheet.SelectedActiveModelElement.Value = text;
            return true;
        }

        public static string GetValue(SheetViewModel sheet)
        {
            if (sheet.SelectedActiveModelElement == null)
            {
                return NoElement;
            }

            // Value is the stored value, as distinct from CalculatedValue read below; both are
            // shown through AsString.
            return sheet.SelectedActiveModelElement.Value.AsString;
        }

        public static string GetCalculatedValue(SheetViewModel sheet)
        {
            if (sheet.SelectedActiveModelElement == null)
            {
                return NoElement;
            }

            return sheet.SelectedActiveModelElement.CalculatedValue.AsString;
        }

        public static bool CommitCalculatedValue(SheetViewModel sheet, string text)
        {
            return false;
        }

        public static string GetEnteredValue(SheetViewModel sheet)
        {
            if (sheet.SelectedActiveModelElement == null)
            {
                return NoElement;
            }

            RuntimeValue value = sheet.SelectedActiveModelElement.EnteredValue;
            if (value.IsDateTime)
            {
                // .AsString doesn't give us the ShortDate format it seems. Which makes editing difficult
                return value.AsDateTime.ToShortDateString();
            }
            return value.AsString;
        }

        /// <summary>
        /// Commits through the same Value setter as CommitValue. The text edited here is what
        /// GetEnteredValue produced, including its short-date form for dates.
        /// </summary>
        public static bool CommitEnteredValue(SheetViewModel sheet, string text)
        {
            if (sheet.SelectedActiveModelElement == null)
            {
                return false;
            }

            sheet.SelectedActiveModelElement.Value = text;
            return true;
        }

        public static string GetFormula(SheetViewModel sheet)
        {
            if (sheet.SelectedActiveModelCell == null)
            {
                return NoCell;
            }

            return sheet.SelectedActiveModelCell.Formula;
        }

        /// <summary>
        /// Assigns the text to Formula as it stands. Returns false only when no model cell is
        /// selected.
        /// </summary>
        public static bool CommitFormula(SheetViewModel sheet, string text)
        {
            if (sheet.SelectedActiveModelCell == null)
            {
                return false;
            }

            sheet.SelectedActiveModelCell.Formula = text;
            return true;
        }

        /// <summary>
        /// Needs a selected cell presentation, since there is no null check here, unlike in
        /// GetFormattedText. With create: true the presentation supplies a text object even when
        /// the cell had none.
        /// </summary>
        public static bool CommitFormattedText(SheetViewModel sheet, string text)
        {
            // Create a new range, which replaces the full text currently in the cell
            IFormattedText formattedText = sheet.SelectedCellPresentation.GetFormattedText(create: true);
            formattedText.Text = text;

            // Always refresh the sheet in this situation. Not ideal - we are doing work we don't need to (e.g. what if there is no View yet!) but this is a DesignTimeAccessor and will not be used for Adaptation.
            sheet.Refresh();

            return true;
        }

        public static bool CommitBindingId(SheetViewModel sheet, string text)
        {
            return false;
        }

        /// <summary>
        /// Returns an empty string when either the presentation or its bound cell id is missing.
        /// </summary>
        public static string GetBoundCellIdText(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation != null && sheet.SelectedCellPresentation.BoundCellId != null)
            {
                return sheet.SelectedCellPresentation.BoundCellId.ToCanonicalString();
            }

            return string.Empty;
        }

        public static string GetPrimaryName(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation != null && sheet.SelectedCellPresentation.BoundCellId != null)
            {
                IActiveMatrixCell matrixCell;
                // ResolveActiveModelCell reports through its out parameter, and a null matrixCell
                // means the id did not resolve. The name is read only when the cell has a
                // DataBindingName.
                sheet.CalcModelAdaptor.ResolveActiveModelCell(sheet.SelectedCellPresentation.BoundCellId, out matrixCell);
                if (matrixCell != null && matrixCell.CalcCell.DataBindingName != null)
                {
                    return matrixCell.CalcCell.DataBindingName.ToCanonicalString();
                }
            }

            return string.Empty;
        }

        public static string GetFormattedText(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation != null)
            {
                // With create: false, reading never creates formatted text on a cell that has
                // none; such cells yield an empty string.
                var formattedText = sheet.SelectedCellPresentation.GetFormattedText(create: false);
                if (formattedText != null)
                {
                    return formattedText.Text;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Binds a name to the presentation's bound cell. The name is fetched or created in the
        /// collection two Parent levels above the matrix cell, pointed at this cell's reference,
        /// and made the cell's primary name. Returns false when there is no bound id or it does not
        /// resolve. SelectedCellPresentation must be set.
        /// </summary>
        public static bool CommitPrimaryName(SheetViewModel sheet, string text)
        {
            if (sheet.SelectedCellPresentation.BoundCellId != null)
            {
                IActiveMatrixCell matrixCell;
                sheet.CalcModelAdaptor.ResolveActiveModelCell(sheet.SelectedCellPresentation.BoundCellId, out matrixCell);
                if (matrixCell != null)
                {
                    bool created;
                    // The created flag is not read, so an existing name with the same text is
                    // reused and repointed at this cell just like a new one.
                    var namedReference = matrixCell.Parent.Parent.NamedReferences.GetOrCreateItem(text, out created);
                    var targetReference = matrixCell.ToMatrixCellReference();
                    namedReference.SetIndirectReference(targetReference);
                    matrixCell.SetPrimaryNamedReference(namedReference);
                    return true;
                }
            }

            return false;
        }

        #region PresentationState Properties

        /// <summary>
        /// The presentation-state getters in this region fall back to Normal, 0, 0, false and
        /// Standard when no cell presentation is selected.
        /// </summary>
        public static CellPresentationLockState GetLockState(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation != null)
            {
                return sheet.SelectedCellPresentation.LockState;
            }

            return CellPresentationLockState.Normal;
        }

        public static int GetTabOrder(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation != null)
            {
                return sheet.SelectedCellPresentation.TabOrder;
            }

            return 0;
        }

        public static int GetPresentationGroupId(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation != null)
            {
                return sheet.SelectedCellPresentation.PresentationGroupId;
            }

            return 0;
        }

        public static bool GetIsWatched(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation != null)
            {
                return sheet.SelectedCellPresentation.Watched;
            }

            return false;
        }

        public static CellPresentationType GetPresentationType(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation != null)
            {
                return sheet.SelectedCellPresentation.PresentationTypeHint;
            }

            return CellPresentationType.Standard;
        }

        #endregion

        #region CellFormat Properties

        /// <summary>
        /// Returns true only when a presentation and its cell format both exist and the flag is
        /// set. A missing format counts as not aligned.
        /// </summary>
        public static bool GetOcrAlignment(SheetViewModel sheet)
        {
            return sheet.SelectedCellPresentation != null && sheet.SelectedCellPresentation.CellFormat != null
                && sheet.SelectedCellPresentation.CellFormat.OcrAlignment;
        }

        /// <summary>
        /// Applies a cell-format delta carrying only OcrAlignment. Then, if the cell has formatted
        /// text, it copies the presentation's current text format over the whole text from 0 to
        /// End. Requires a selected presentation.
        /// </summary>
        public static bool SetOcrAlignment(SheetViewModel sheet, bool ocrAligned)
        {
            CellFormatDelta delta = new CellFormatDelta();
            delta.OcrAlignment = ocrAligned;
            sheet.SelectedCellPresentation.ApplyCellFormat(delta);

            IFormattedText text = sheet.SelectedCellPresentation.GetFormattedText(create: false);
            if (text != null)
            {
                TextFormatDelta textDelta = new TextFormatDelta();
                text.Formatting.ApplyFormat(0, text.Formatting.End, sheet.SelectedCellPresentation.TextFormat);
                sheet.SelectedCellPresentation.ApplyTextFormat(textDelta);
            }

            return true;
        }

        /// <summary>
        /// Falls back to General only when no presentation is selected; otherwise it reads through
        /// ValueFormat.
        /// </summary>
        public static ValueFormatType GetValueFormatType(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation != null)
            {
                return sheet.SelectedCellPresentation.ValueFormat.ValueFormatType;
            }

            return ValueFormatType.General;
        }

        public static string GetValueFormat(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation != null)
            {
                return sheet.SelectedCellPresentation.ValueFormat.Format;
            }

            return string.Empty;
        }

        /// <summary>
        /// Wraps the value in Optional.Create so the delta carries just this field. SetValueFormat
        /// sets Format in the same way.
        /// </summary>
        public static bool SetValueFormatType(SheetViewModel sheet, ValueFormatType formatType)
        {
            ValueFormatDelta delta = new ValueFormatDelta();
            delta.ValueFormatType = Optional.Create(formatType);
            sheet.SelectedCellPresentation.ApplyValueFormat(delta);
            return true;
        }

        public static bool SetValueFormat(SheetViewModel sheet, string valueFormat)
        {
            ValueFormatDelta delta = new ValueFormatDelta();
            delta.Format = Optional.Create(valueFormat);
            sheet.SelectedCellPresentation.ApplyValueFormat(delta);
            return true;
        }

        public static string GetTextFormatFamily(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation != null)
            {
                return sheet.SelectedCellPresentation.TextFormat.Family;
            }

            return string.Empty;
        }

        /// <summary>
        /// The text-format setters share one sequence. First they apply a delta with one field set
        /// to the presentation's TextFormat. Then, when formatted text exists, they copy that
        /// updated TextFormat over the range 0 to End and apply the same delta again. The
        /// presentation must be updated first, because ApplyFormat is handed its current
        /// TextFormat.
        /// </summary>
        public static bool SetTextFormatFamily(SheetViewModel sheet, string format)
        {
            TextFormatDelta delta = new TextFormatDelta();
            delta.Family = Optional.Create(format);
            sheet.SelectedCellPresentation.ApplyTextFormat(delta);

            IFormattedText text = sheet.SelectedCellPresentation.GetFormattedText(create: false);
            if (text != null)
            {
                // The whole TextFormat is passed across the full text range, not just the field
                // that changed.
                text.Formatting.ApplyFormat(0, text.Formatting.End, sheet.SelectedCellPresentation.TextFormat);
                sheet.SelectedCellPresentation.ApplyTextFormat(delta);
            }
            return true;
        }

        public static int GetTextWeight(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation != null)
            {
                return sheet.SelectedCellPresentation.TextFormat.Weight;
            }

            return 0;
        }

        /// <summary>
        /// Same sequence as SetTextFormatFamily, with only Weight set in the delta.
        /// </summary>
        public static bool SetTextWeight(SheetViewModel sheet, int weight)
        {
            TextFormatDelta delta = new TextFormatDelta();
            delta.Weight = Optional.Create(weight);
            sheet.SelectedCellPresentation.ApplyTextFormat(delta);

            IFormattedText text = sheet.SelectedCellPresentation.GetFormattedText(create: false);
            if (text != null)
            {
                text.Formatting.ApplyFormat(0, text.Formatting.End, sheet.SelectedCellPresentation.TextFormat);
                sheet.SelectedCellPresentation.ApplyTextFormat(delta);
            }
            return true;
        }

        public static bool GetTextItalic(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation != null)
            {
                return sheet.SelectedCellPresentation.TextFormat.Italic;
            }

            return false;
        }

        /// <summary>
        /// Same sequence as SetTextFormatFamily, with only Italic set in the delta.
        /// </summary>
        public static bool SetTextItalic(SheetViewModel sheet, bool italic)
        {
            TextFormatDelta delta = new TextFormatDelta();
            delta.Italic = Optional.Create(italic);
            sheet.SelectedCellPresentation.ApplyTextFormat(delta);

            IFormattedText text = sheet.SelectedCellPresentation.GetFormattedText(create: false);
            if (text != null)
            {
                text.Formatting.ApplyFormat(0, text.Formatting.End, sheet.SelectedCellPresentation.TextFormat);
                sheet.SelectedCellPresentation.ApplyTextFormat(delta);
            }
            return true;
        }

        /// <summary>
        /// The cast truncates, so a 10.5 pt size reads as 10. SetTextSize writes whole points back
        /// through Dimension.FromPoints, which means a fractional size does not survive a
        /// read-then-commit round trip.
        /// </summary>
        public static int GetTextSize(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation != null)
            {
                return (int)sheet.SelectedCellPresentation.TextFormat.Size.Points;
            }

            return 0;
        }

        public static bool SetTextSize(SheetViewModel sheet, int size)
        {
            TextFormatDelta delta = new TextFormatDelta();
            delta.Size = Optional.Create(Dimension.FromPoints(size));
            sheet.SelectedCellPresentation.ApplyTextFormat(delta);

            IFormattedText text = sheet.SelectedCellPresentation.GetFormattedText(create: false);
            if (text != null)
            {
                text.Formatting.ApplyFormat(0, text.Formatting.End, sheet.SelectedCellPresentation.TextFormat);
                sheet.SelectedCellPresentation.ApplyTextFormat(delta);
            }
            return true;
        }

        public static int GetTextStretch(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation != null)
            {
                return sheet.SelectedCellPresentation.TextFormat.Stretch;
            }

            return 0;
        }

        /// <summary>
        /// Same sequence as SetTextFormatFamily, with only Stretch set in the delta.
        /// </summary>
        public static bool SetTextStretch(SheetViewModel sheet, int stretch)
        {
            TextFormatDelta delta = new TextFormatDelta();
            delta.Stretch = Optional.Create(stretch);
            sheet.SelectedCellPresentation.ApplyTextFormat(delta);

            IFormattedText text = sheet.SelectedCellPresentation.GetFormattedText(create: false);
            if (text != null)
            {
                text.Formatting.ApplyFormat(0, text.Formatting.End, sheet.SelectedCellPresentation.TextFormat);
                sheet.SelectedCellPresentation.ApplyTextFormat(delta);
            }
            return true;
        }

        /// <summary>
        /// Converted to a WPF Color; returns Transparent when no presentation is selected.
        /// </summary>
        public static Color GetTextColor(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation != null)
            {
                return sheet.SelectedCellPresentation.TextFormat.TextColor.ToWindowsMediaColor();
            }

            return Colors.Transparent;
        }

        /// <summary>
        /// Validator names live in the selected model cell's metadata, under the partial and full
        /// input-validator keys.
        /// </summary>
        public static string GetValidationPartialName(SheetViewModel sheet)
        {
            return GetMetadataValueAsString(sheet, Structure.Forms.Common.StandardRuntimeMetadata.PartialInputValidator);
        }

        public static string GetValidationFullName(SheetViewModel sheet)
        {
            return GetMetadataValueAsString(sheet, Structure.Forms.Common.StandardRuntimeMetadata.InputValidator);
        }

        /// <summary>
        /// Returns an empty string when no model cell is selected or the key has no value. HasValue
        /// is checked first, so GetMetadataValue is only called for keys that are present.
        /// </summary>
        private static string GetMetadataValueAsString(SheetViewModel sheet, MetadataKey key)
        {
            var element = sheet.SelectedActiveModelCell;
            if (element == null)
            {
                return string.Empty;
            }

            var metadata = element.Metadata;
            if (metadata.HasValue(key))
            {
                return metadata.GetMetadataValue(key).Value.AsString;
            }

            return string.Empty;
        }

        /// <summary>
        /// Does nothing when no model cell is selected. SetValidationFullName and
        /// SetValidationPartialName still return true in that case.
        /// </summary>
        private static void SetMetadataValue(SheetViewModel sheet, MetadataKey key, string value)
        {
            var element = sheet.SelectedActiveModelCell;
            if (element == null)
            {
                return;
            }

            var metadata = element.Metadata;
            metadata.SetValue(key, value);
        }

        public static bool SetValidationFullName(SheetViewModel sheet, string text)
        {
            SetMetadataValue(sheet, Structure.Forms.Common.StandardRuntimeMetadata.InputValidator, text);
            return true;
        }

        public static bool SetValidationPartialName(SheetViewModel sheet, string text)
        {
            SetMetadataValue(sheet, Structure.Forms.Common.StandardRuntimeMetadata.PartialInputValidator, text);
            return true;
        }
        #endregion

        /// <summary>
        /// Useful for diagnosing things like DateTime formatting problems.
        /// </summary>
        public static string GetFormattedValue(SheetViewModel sheet)
        {
            if (sheet.SelectedActiveModelElement == null)
            {
                return NoElement;
            }

            // Formats the selected element with the presentation's ValueFormat through the sheet's
            // formatting services. This requires SelectedCellPresentation as well as the selected
            // element, which is the only one checked.
            IValueFormattingServices valueFormattingServices = sheet.Services.GetValueFormattingServices();
            var element = sheet.SelectedActiveModelElement;
            ValueFormat valueFormat = sheet.SelectedCellPresentation.ValueFormat;

            FormattedValue formattedValue = valueFormattingServices.FormatCellValue(valueFormat, element);
            return formattedValue.Text;
        }

        /// <summary>
        /// Per the using aliases, HorizontalAlignment here is the presentation enum and
        /// VerticalAlignment below is WPF's. Both fall back to a default when the presentation or
        /// its format is missing.
        /// </summary>
        public static HorizontalAlignment GetHorizontalAlignment(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation == null || sheet.SelectedCellPresentation.CellFormat == null)
            {
                return HorizontalAlignment.General;
            }

            return sheet.SelectedCellPresentation.CellFormat.HorizontalAlignment;
        }

        public static VerticalAlignment GetVerticalAlignment(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation == null || sheet.SelectedCellPresentation.CellFormat == null)
            {
                return VerticalAlignment.Center;
            }

            return sheet.SelectedCellPresentation.CellFormat.VerticalAlignment;
        }

        public static bool GetWordWrap(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation == null || sheet.SelectedCellPresentation.CellFormat == null)
            {
                return false;
            }

            return sheet.SelectedCellPresentation.CellFormat.WordWrap;
        }

        /// <summary>
        /// Both pattern colors default to White when there is no format, and GetCellPatternStyle
        /// defaults the style to None.
        /// </summary>
        public static Color GetPatternBackgroundColor(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation == null || sheet.SelectedCellPresentation.CellFormat == null)
            {
                return Colors.White;
            }

            return sheet.SelectedCellPresentation.CellFormat.PatternBackgroundColor.ToWindowsMediaColor();
        }

        public static Color GetPatternForegroundColor(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation == null || sheet.SelectedCellPresentation.CellFormat == null)
            {
                return Colors.White;
            }

            return sheet.SelectedCellPresentation.CellFormat.PatternForegroundColor.ToWindowsMediaColor();
        }

        public static CellPatternStyle GetCellPatternStyle(SheetViewModel sheet)
        {
            if (sheet.SelectedCellPresentation == null || sheet.SelectedCellPresentation.CellFormat == null)
            {
                return CellPatternStyle.None;
            }

            return sheet.SelectedCellPresentation.CellFormat.PatternStyle;
        }
    }
}
