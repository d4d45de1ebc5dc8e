/*
 * Turns a calculated value into text watermarks. Reading Watermarks refreshes the element binding,
 * drops any raw value that is not app-defined, and decodes the rest into a watermark result. The
 * sheet qualifier then expands the result's sheet name into pairs of sheet name and range, and
 * each pair yields one watermark that shares the result's text and options. The presentation
 * supplies the font only when the result asks for the cell font.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.UI.ViewModel;


namespace Sollavo.Runtime.Presentation.Layout
{
   public class WatermarkBoundElement : IWatermarkProvider
   {
      private readonly IElementBinding _binding;
      private readonly WatermarkPresentation _presentation;
      private readonly IConverter<string, IEnumerable<Tuple<string, MatrixRange>>> _sheetQualifier;

      public WatermarkBoundElement(IElementBinding binding, WatermarkPresentation presentation,
                                   IConverter<string, IEnumerable<Tuple<string, MatrixRange>>> sheetQualifier)
      {
         _binding = binding;
         _presentation = presentation;
         _sheetQualifier = sheetQualifier;
      }

      private WatermarkResultValue ResultValue
      {
         get
         {
            // Update runs before the read so the value comes from the current binding; a value
            // that is not app-defined yields null, and Watermarks then returns an empty sequence.
            _binding.Update();
            RawValue rawValue = _binding.BoundElement.CalculatedValue.RawValue;
            if (!rawValue.IsAppDefinedValue)
            {
               // Don't show - error
               return null;
            }

            return WatermarkResultValue.FromRawValue(rawValue);
         }
      }

      public IEnumerable<LayedOutTextWatermark> Watermarks
      {
         get
         {
            WatermarkResultValue funcResult = ResultValue;
            if (funcResult == null)
            {
               return Enumerable.Empty<LayedOutTextWatermark>();
            }

            // Convert runs at once, but Select is deferred, so every enumeration builds new
            // watermark objects. A result that expands to two sheet entries gives two watermarks
            // that differ only in sheet name and range, each with opacity fixed at 0.4.
            IEnumerable<LayedOutTextWatermark> retVal = _sheetQualifier.Convert(funcResult.SheetName)
                                                                       .Select(sheetInfo => new LayedOutTextWatermark
                                                                       {
                                                                          Text = funcResult.Text,
                                                                          ShowOnDisplay = funcResult.ShowOnDisplay,
                                                                          ShowOnPrint = funcResult.ShowOnPrint,
                                                                          SheetName = sheetInfo.Item1,
                                                                          Orientation = funcResult.Orientation,
                                                                          AutoGrow = funcResult.AutoGrow,
                                                                          BoundItem = _binding.BindingId,
                                                                          DisplayRange = sheetInfo.Item2,
                                                                          Format = GetTextFormat(funcResult.UseCellFont),
                                                                          Opacity = 0.4
                                                                       });
            return retVal;
         }
      }

      /// <summary>
      /// Returns TextFormat.DefaultFormat unless the cell font is requested, and in that case the
      /// presentation's format.
      /// </summary>
      private TextFormat GetTextFormat(bool useCellFont)
      {
         if (!useCellFont)
         {
            return TextFormat.DefaultFormat;
         }
         return _presentation.TextFormat;
      }
   }
}
