/*
 * Turns a bound element's calculated value into barcode layout entries, one for each sheet that
 * the result's sheet name resolves to. Barcodes reads the value through ResultValue, which
 * refreshes the binding first. It returns nothing when the value is not app-defined. Otherwise it
 * copies the barcode settings into each entry, together with that sheet's name and range from the
 * sheet qualifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Runtime.UI.ViewModel;

namespace Sollavo.Runtime.Presentation.Layout
{
	public class BarcodeBoundElement : IBarcodeProvider
	{
		private readonly IElementBinding _binding;
		private readonly BarcodePresentation _presentation;
		private readonly Sollavo.Core.IConverter<string, IEnumerable<Tuple<string, Sollavo.Core.Matrix.MatrixRange>>> _sheetQualifier;

		public BarcodeBoundElement(IElementBinding binding, BarcodePresentation presentation, Sollavo.Core.IConverter<string, IEnumerable<Tuple<string, Sollavo.Core.Matrix.MatrixRange>>> sheetQualifier)
		{
			_binding = binding;
			_presentation = presentation;
			_sheetQualifier = sheetQualifier;
		}

		private Runtime.Calculation.BarcodeResultValue ResultValue
		{
			get
			{
				// Refreshes the binding before reading, so each access sees the current calculated
				// value.
				_binding.Update();

				var rawValue = _binding.BoundElement.CalculatedValue.RawValue;
				if (!rawValue.IsAppDefinedValue)
					return null;

				return Calculation.BarcodeResultValue.FromRawValue(rawValue);
			}
		}

		public IEnumerable<LayedOutBarcode> Barcodes
		{
			get
			{
				var funcResult = this.ResultValue;
				if (funcResult == null)
					return Enumerable.Empty<LayedOutBarcode>();

				var sheets = _sheetQualifier.Convert(funcResult.SheetName);
				// The entries are built lazily as the caller enumerates; funcResult is captured
				// once here, so enumerating again reuses this result without refreshing the
				// binding.
				return sheets.Select(sheetInfo => new LayedOutBarcode
				{
					Code = funcResult.Code,
					DisplayCode = funcResult.DisplayCode,
					Format = funcResult.Format,
					SheetName = sheetInfo.Item1,
					Orientation = funcResult.Orientation,
					AutoGrow = funcResult.AutoGrow,
					BoundItem = _binding.BindingId,
					DisplayRange = sheetInfo.Item2,
				});
			}
		}

		private Neodynamic.SDK.Barcode.BarcodeProfessional GetBarcodeFormat()
		{
			return _presentation.FormattedBarcode;
		}
	}
}
