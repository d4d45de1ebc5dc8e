/*
 * Supplies the property-grid view of a cell presentation view model: a fixed, categorized set of
 * properties that read from or write to the view model's sheet through CellPropertyAccessors. The
 * list is built on the first GetProperties call and then shared by every instance, so adding or
 * changing a property affects all cells. The view model passed in is returned as the owner of each
 * property, and the descriptors reach the sheet through it. Properties without a setter appear
 * read-only; those with a setter can be edited and reset to the value they held before the last
 * edit.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation;
using Color = System.Windows.Media.Color;
using HorizontalAlignment = Sollavo.Runtime.Presentation.HorizontalAlignment;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime
{
    public class CellPresentationTypeDescriptor
        : CustomTypeDescriptor
    {
        /// <summary>
        /// Category names that group the properties in the grid; each is attached to its
        /// descriptors through CategoryAttribute.
        /// </summary>
        private const string ValuesCategory = "Values";
        private const string IdCategory = "Id";
        private const string PresentationCategory = "Presentation";
        private const string ValueFormatCategory = "ValueFormat";
        private const string CellFormatCategory = "CellFormat";
        private const string TextFormatCategory = "TextFormat";
        private const string ValidationCategory = "Validation";

        /// <summary>
        /// The instance handed back as owner, so descriptors receive it as the component and cast
        /// it to CellPresentationViewModel.
        /// </summary>
        private readonly CellPresentationViewModel _viewModel;
        /// <summary>
        /// Static, so the descriptor list is built once and shared by every instance; descriptors
        /// keep no state except, for each cell, the value that reset restores.
        /// </summary>
        private static PropertyDescriptorCollection _properties;

        public CellPresentationTypeDescriptor(CellPresentationViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// The same view model is returned for every descriptor, whichever one is passed.
        /// </summary>
        public override object GetPropertyOwner(PropertyDescriptor pd)
        {
            return _viewModel;
        }

        /// <summary>
        /// The order of the Add calls below is the order of the resulting collection.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties()
        {
            // Built only when the static field is still null; later calls, from this or any other
            // instance, reuse the same collection.
            if (_properties == null)
            {
                var props = new List<PropertyDescriptor>();
                // Value and EnteredValue take setters and so are editable; CalculatedValue has
                // none and is read-only.
                props.Add(new CellPresentationPropertyDescriptor<string>("Value",
                    ValuesCategory, "The value of the cell.",
                    CellPropertyAccessors.GetValue,
                    CellPropertyAccessors.CommitValue));

                props.Add(new CellPresentationPropertyDescriptor<string>("EnteredValue",
                    ValuesCategory, "The value of the cell as entered by the user.",
                    CellPropertyAccessors.GetEnteredValue,
                    CellPropertyAccessors.CommitEnteredValue));

                props.Add(new CellPresentationPropertyDescriptor<string>("CalculatedValue",
                    ValuesCategory, "The value of the cell as calculated by the runtime.",
                    CellPropertyAccessors.GetCalculatedValue));

				// Formula can be edited; ArraySource, which follows it, has no setter and is
				// read-only.
				props.Add(new CellPresentationPropertyDescriptor<string>("Formula",
                    ValuesCategory, "The Formula bound cell.",
                    CellPropertyAccessors.GetFormula,
                    CellPropertyAccessors.CommitFormula));

                props.Add(new CellPresentationPropertyDescriptor<string>("ArraySource",
                    ValuesCategory, "The Formula bound cell.",
                    CellPropertyAccessors.GetArraySource));

                // In the Id group, BindingId and ViewPositionId are read-only and only PrimaryName
                // has a setter.
                props.Add(new CellPresentationPropertyDescriptor<string>("BindingId",
                    IdCategory, "The id of the underlying cell the presentation is bound too.",
					CellPropertyAccessors.GetBoundCellIdText));

                props.Add(new CellPresentationPropertyDescriptor<string>("ViewPositionId",
                    IdCategory, "The ViewPositionId of focused UI element.",
                    CellPropertyAccessors.GetViewPosition));

                props.Add(new CellPresentationPropertyDescriptor<string>("PrimaryName",
                    IdCategory, "The Primary name of the cell.",
                    CellPropertyAccessors.GetPrimaryName, 
                    CellPropertyAccessors.CommitPrimaryName));

                // FormattedText is the only editable entry in the Presentation group; the
                // remaining entries there have getters only.
                props.Add(new CellPresentationPropertyDescriptor<string>("FormattedText",
                    PresentationCategory, "The presentation layer text for the location.",
                    CellPropertyAccessors.GetFormattedText,
                    CellPropertyAccessors.CommitFormattedText));

                // The generic argument sets PropertyType, so this entry is reported as int.
                props.Add(new CellPresentationPropertyDescriptor<int>("TabOrder",
                    PresentationCategory, "The Tab Order of the cell. Zero (0) is the default.",
                    CellPropertyAccessors.GetTabOrder));

                props.Add(new CellPresentationPropertyDescriptor<int>("PresentationGroupId",
                    PresentationCategory, "The group that this presentation is associated with.",
                    CellPropertyAccessors.GetPresentationGroupId));

				// Enum-typed entries report their enum type as PropertyType; this one is
				// read-only.
				props.Add(new CellPresentationPropertyDescriptor<CellPresentationLockState>("LockState",
                    PresentationCategory, "The LockState of the cell.",
                    CellPropertyAccessors.GetLockState));

                props.Add(new CellPresentationPropertyDescriptor<bool>("IsWatched",
                    PresentationCategory, "Indicates the cell is currently being watched by the ViewModel.",
                    CellPropertyAccessors.GetIsWatched));

                props.Add(new CellPresentationPropertyDescriptor<CellPresentationType>("PresentationType",
                    PresentationCategory, "The Type of presentation control.",
                    CellPropertyAccessors.GetPresentationType));


                // HorizontalAlignment here refers to the Sollavo.Runtime.Presentation type through
                // the alias, not the one in System.Windows.
                props.Add(new CellPresentationPropertyDescriptor<HorizontalAlignment>("HorizontalAlignment",
                    CellFormatCategory, "The HorizontalAlignment of the cell.",
                    CellPropertyAccessors.GetHorizontalAlignment));

                props.Add(new CellPresentationPropertyDescriptor<VerticalAlignment>("VerticalAlignment",
                    CellFormatCategory, "The VerticalAlignment of the cell.",
                    CellPropertyAccessors.GetVerticalAlignment));

                // In the CellFormat group only OcrAlignment, just below, has a setter; the other
                // entries are read-only.
                props.Add(new CellPresentationPropertyDescriptor<bool>("WordWrap",
                    CellFormatCategory, "Does the cell WordWrap text.",
                    CellPropertyAccessors.GetWordWrap));

                props.Add(new CellPresentationPropertyDescriptor<bool>("OcrAlignment",
                    CellFormatCategory, "Is the cell OCR Aligned.",
                    CellPropertyAccessors.GetOcrAlignment,
                    CellPropertyAccessors.SetOcrAlignment));

                // Color resolves to System.Windows.Media.Color through the alias at the top.
                props.Add(new CellPresentationPropertyDescriptor<Color>("PatternBackgroundColor",
                    CellFormatCategory, "The color of the cell Background.",
                    CellPropertyAccessors.GetPatternBackgroundColor));

                props.Add(new CellPresentationPropertyDescriptor<Color>("PatternForegroundColor",
                    CellFormatCategory, "The color of the cell Foreground.",
                    CellPropertyAccessors.GetPatternForegroundColor));


                props.Add(new CellPresentationPropertyDescriptor<CellPatternStyle>("CellPatternStyle",
                    CellFormatCategory, "The Pattern of the cell.",
                    CellPropertyAccessors.GetCellPatternStyle));


                // Both ValueFormat entries are editable and have empty descriptions.
                props.Add(new CellPresentationPropertyDescriptor<ValueFormatType>("ValueFormatType",
                    ValueFormatCategory, "",
                    CellPropertyAccessors.GetValueFormatType,
                    CellPropertyAccessors.SetValueFormatType));

                props.Add(new CellPresentationPropertyDescriptor<string>("Format",
                    ValueFormatCategory, "",
                    CellPropertyAccessors.GetValueFormat,
                    CellPropertyAccessors.SetValueFormat));



                // In the TextFormat group, every entry except Color has a setter.
                props.Add(new CellPresentationPropertyDescriptor<string>("Family",
                    TextFormatCategory, "",
                    CellPropertyAccessors.GetTextFormatFamily,
                    CellPropertyAccessors.SetTextFormatFamily));

                props.Add(new CellPresentationPropertyDescriptor<int>("Weight",
                    TextFormatCategory, "",
                    CellPropertyAccessors.GetTextWeight,
                    CellPropertyAccessors.SetTextWeight));

                // An int property with a description that gives its unit as points.
                props.Add(new CellPresentationPropertyDescriptor<int>("Size",
                    TextFormatCategory, "Size in points",
                    CellPropertyAccessors.GetTextSize,
                    CellPropertyAccessors.SetTextSize));

                props.Add(new CellPresentationPropertyDescriptor<bool>("Italic",
                    TextFormatCategory, "",
                    CellPropertyAccessors.GetTextItalic,
                    CellPropertyAccessors.SetTextItalic));

                props.Add(new CellPresentationPropertyDescriptor<int>("Stretch",
                    TextFormatCategory, "",
                    CellPropertyAccessors.GetTextStretch,
                    CellPropertyAccessors.SetTextStretch));

                // Text color is read-only, unlike the other text-format entries.
                props.Add(new CellPresentationPropertyDescriptor<Color>("Color",
                    TextFormatCategory, "",
                    CellPropertyAccessors.GetTextColor));


                // Both validation names are editable.
                props.Add(new CellPresentationPropertyDescriptor<string>("PartialName",
                    ValidationCategory, "",
                    CellPropertyAccessors.GetValidationPartialName,
                    CellPropertyAccessors.SetValidationPartialName));

                props.Add(new CellPresentationPropertyDescriptor<string>("FullName",
                    ValidationCategory, "",
                    CellPropertyAccessors.GetValidationFullName,
                    CellPropertyAccessors.SetValidationFullName));


                // The list is frozen into an array and kept in the static field, so later calls
                // never rebuild it.
                _properties = new PropertyDescriptorCollection(props.ToArray());
            }
            // Every caller gets this same collection instance.
            return _properties;
        }
    }
}
