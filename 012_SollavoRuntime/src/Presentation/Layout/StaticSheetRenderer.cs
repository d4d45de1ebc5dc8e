/*
 * Paints a laid-out sheet onto a static render target in a fixed order between BeginSheet and
 * EndSheet: cell fills, a WPF-only pattern pass, images, borders, then cell text. The two
 * overloads that take a mapping build a SheetLayout, set the mapping on it and hand it to the
 * layout overload. Every drawn position moves right by the same 45-twip offset, and images move a
 * further 22.5 twips. A presentation-only renderer leaves out the text of cells that are not
 * Normal-locked, and two shared instances cover both modes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Sollavo.Core.Layout;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Presentation.Layout.Text;
using Sollavo.Runtime.Presentation.Rendering;
using Sollavo.Runtime.Presentation.Rendering.Standard;
using Sollavo.Runtime.Presentation.Standard;
using Sollavo.Runtime.UI.ViewModel;
using Sollavo.Runtime.UI.ViewModel.Sheet;

namespace Sollavo.Runtime.Presentation.Layout
{
   public class StaticSheetRenderer : IStaticSheetRenderer
   {
      private readonly bool _isPresentationOnly;
      /// <summary>
      /// Presentation-only skips the text of the cells that take input.
      /// </summary>
      private static readonly StaticSheetRenderer DefaultInstance = new StaticSheetRenderer();
      private static readonly StaticSheetRenderer PresentationOnlyInstance = new StaticSheetRenderer(true);

      public StaticSheetRenderer(bool isPresentationOnly = false)
      {
         _isPresentationOnly = isPresentationOnly;
      }

      public static StaticSheetRenderer Default
      {
         get { return DefaultInstance; }
      }

      public static StaticSheetRenderer PresentationOnly
      {
         get { return PresentationOnlyInstance; }
      }

      /// <summary>
      /// At 1440 twips to the inch, 45 twips is 1/32 inch and 22.5 twips is 1/64 inch.
      /// </summary>
      private static readonly Dimension _offset32 = Dimension.FromTwips(45);
      private static readonly Dimension _offset64 = Dimension.FromTwips(22.5);

      /// <summary>
      /// Shifts only X and keeps Y, width and height; the RectInt overload below gives the same
      /// shift as a double Rect.
      /// </summary>
      private static Rect OffsetX(Rect original, double units)
      {
         return new Rect(original.X + units, original.Y, original.Width, original.Height);
      }

      private static Rect OffsetX(RectInt original, double units)
      {
         return new Rect(original.X + units, original.Y, original.Width, original.Height);
      }

      public void Render(IStaticRenderTarget renderTarget, IViewportMapping viewportMapping, ISheetViewDataSourceContext context)
      {
         Render(renderTarget, viewportMapping, SheetLayout.Create(context));
      }

      public void Render(IStaticRenderTarget renderTarget, IViewportMapping viewportMapping,
                         ISheetPresentation sheetPresentation, ICalcModelAdaptor viewCalcModelAdaptor,
                         IValueFormattingServices formattingServices)
      {
         Render(renderTarget, viewportMapping, SheetLayout.Create(sheetPresentation, viewCalcModelAdaptor, formattingServices));
      }

      public void Render(IStaticRenderTarget renderTarget, ISheetLayout sheetLayout)
      {
         IViewportMapping view = sheetLayout.ViewportMapping;
         // BeginSheet precedes all drawing and EndSheet closes the pass; text is measured with the
         // metrics the target supplies.
         renderTarget.BeginSheet(view);
         ITextMetricCalculator metricCalculator = renderTarget.GetTextMetricsCalculator();
         var textLayoutEngine = new TextLayoutEngine(metricCalculator);
         bool useTextBaseline = renderTarget.UseTextBaseline;
         // Materialised once because it is filtered twice, for fills and for text; the two Where
         // queries below stay lazy and run again on each enumeration.
         List<LayedOutCell> visibleCells = sheetLayout.VisibleCells.ToList();
         // Every style but None needs a fill; cellsWithPattern keeps those that are also not
         // Solid, whose patterns only the WPF pass draws.
         IEnumerable<LayedOutCell> cellsWithColor = visibleCells.Where(c => c.CellPresentation.CellFormat.PatternStyle != CellPatternStyle.None);
         IEnumerable<LayedOutCell> cellsWithPattern = cellsWithColor.Where(c => c.CellPresentation.CellFormat.PatternStyle != CellPatternStyle.Solid);
         bool isWpfRenderTarget = renderTarget is WpfDrawingContextStaticRenderTarget;

         // First pass at cell pattern/color processing.

         foreach (LayedOutCell cell in cellsWithColor)
         {
            ICellFormat cellFormat = cell.CellPresentation.CellFormat;
            // The device rectangle and the model rectangle get the same 45-twip shift, in WPF
            // units and as a Dimension.
            Rect devRect = OffsetX(cell.ScreenLocation, _offset32.WpfUnits);
            var modelRect = new RectDimension(cell.ModelDimensions);
            modelRect.Left += _offset32;
            // A pattern whose two colors match looks solid, so it is filled with the foreground
            // color as Solid is. Otherwise a brush from CellBackgroundProvider is used, except on
            // the WPF target for styles outside ColorReplacedStyles, which this pass skips and the
            // next one paints.
            if ((cellFormat.PatternStyle == CellPatternStyle.Solid) ||
                (cellFormat.PatternForegroundColor == cellFormat.PatternBackgroundColor))
            {
               // Solid colors.
               renderTarget.FillRectangle(devRect, modelRect, cellFormat.PatternForegroundColor);
            }
            else if (!isWpfRenderTarget || CellBackgroundProvider.ColorReplacedStyles.Contains(cellFormat.PatternStyle))
            {
               // It's either:
               // (1) A non-WPF renderer, or
               // (2) It's WPF and a style that supports colors.
               renderTarget.FillRectangle(devRect, modelRect, CellBackgroundProvider.GetCellBackgroundBrush(cellFormat));
            }
         }

         // Special pass for non-Solid patterns on the WpfRenderTarget

         if (isWpfRenderTarget && cellsWithPattern.Any())
         {
            // Draws straight on the WPF drawing context. Each distinct pair of pattern style and
            // foreground color is painted once, as one rectangle spanning every cell that shares
            // the pair, clipped to those cells.
            var drawingContext = ((WpfDrawingContextStaticRenderTarget) renderTarget).Context;
            // Pairs already painted; a later cell with a seen pair is skipped because its group
            // was covered when the pair was first met.
            var patternPainted = new List<Tuple<CellPatternStyle, Color>>();
            foreach (LayedOutCell cell in cellsWithPattern)
            {
               ICellFormat cellFormat = cell.CellPresentation.CellFormat;

               var pattern = cellFormat.PatternStyle;

               var foreColor = cellFormat.PatternForegroundColor;
               // The reverse of the first pass's conditions: color-replaced styles and matching
               // colors were already filled there.
               if (!CellBackgroundProvider.ColorReplacedStyles.Contains(cellFormat.PatternStyle) &&
                    !foreColor.Equals(cellFormat.PatternBackgroundColor) &&
                    !patternPainted.Any(p => p.Item1 == pattern && p.Item2 == foreColor))
               {
                  patternPainted.Add(Tuple.Create(pattern, foreColor));

                  // All patterned cells with this style and foreground color; the lazy query is
                  // enumerated again by First and Skip below.
                  IEnumerable<LayedOutCell> hasPattern = cellsWithPattern.Where(c => c.CellPresentation.CellFormat.PatternStyle == pattern && c.CellPresentation.CellFormat.PatternForegroundColor == foreColor);

                  // Calculate the union rect.
                  RectInt firstRectInt = hasPattern.First().ScreenLocation;
                  int cTop = firstRectInt.Top;
                  int cLeft = firstRectInt.Left;
                  int cBottom = firstRectInt.Bottom();
                  int cRight = firstRectInt.Right();
                  // The first rectangle is unioned with itself so that the loop can keep wrapping
                  // celLUnionGeom in one further Union node per cell.
                  var cellRectGeom = new System.Windows.Media.RectangleGeometry(OffsetX(firstRectInt, _offset32.WpfUnits));
                  var celLUnionGeom =
                     new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, cellRectGeom, cellRectGeom);
                  foreach (LayedOutCell lao in hasPattern.Skip(1))
                  {
                     // Grows an integer bounding box over the group. The box sizes the painted
                     // rectangle, while the geometry union limits drawing to the cells themselves.
                     if (lao.ScreenLocation.Top < cTop)
                        cTop = lao.ScreenLocation.Top;
                     if (lao.ScreenLocation.Left < cLeft)
                        cLeft = lao.ScreenLocation.Left;
                     if (lao.ScreenLocation.Bottom() > cBottom)
                        cBottom = lao.ScreenLocation.Bottom();
                     if (lao.ScreenLocation.Right() > cRight)
                        cRight = lao.ScreenLocation.Right();
                     cellRectGeom = new System.Windows.Media.RectangleGeometry(OffsetX(lao.ScreenLocation, _offset32.WpfUnits));
                     celLUnionGeom =
                        new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, celLUnionGeom, cellRectGeom);
                  }

                  // Adds 1 to the span: with cTop 10 and cBottom 29 the height is 20.
                  var patternCellHeight = (cBottom - cTop)+1;
                  var patternCellWidth = (cRight - cLeft) + 1;
                  var cellPatternRect = new System.Windows.Rect(cLeft + _offset32.WpfUnits, cTop, patternCellWidth, patternCellHeight);
                  var cellPatternBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.ColorExtensions.ToWindowsMediaColor(foreColor));
                  // Frozen, so WPF treats the brush as unmodifiable; the same brush serves every
                  // draw in this group.
                  cellPatternBrush.Freeze();

                  System.Collections.Generic.IEnumerable<System.Windows.Media.Geometry> patterns =
                     CellBackgroundProvider.CreatePatternClips(cellPatternRect, cellFormat.PatternStyle);

                  foreach (System.Windows.Media.Geometry p in patterns)
                  {
                     // Each clip is the cell union minus the pattern geometry, so the foreground
                     // brush reaches only the group's cells outside p. Pop removes the clip before
                     // the next geometry.
                     var uInverse = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Exclude, celLUnionGeom, p);
                     drawingContext.PushClip(uInverse);
                     drawingContext.DrawRectangle(cellPatternBrush, null, cellPatternRect);
                     drawingContext.Pop();
                  }
               }
            }
         }

         // Only images are drawn; a text or line graphic, which no target draws, is passed over.
         foreach (LayedOutGraphic lag in sheetLayout.VisibleGraphics)
         {
            // Adjust for drawing context vs. calcengine mismatch.
            switch (lag.Graphic.GraphicType)
            {
               case GraphicType.Image:
                  var imageLag = (LayedOutGraphicImage) lag;
                  // This changes TopLeft on a laid-out copy: VisibleGraphics lays the images out
                  // anew on every read, so the layout itself does not move.
                  imageLag.TopLeft = new Point(imageLag.TopLeft.X + _offset32.WpfUnits + _offset64.WpfUnits, imageLag.TopLeft.Y);
                  break;
               case GraphicType.Text:
               case GraphicType.Line:
                  continue;
               // Any type other than Image, Text or Line aborts the render with
               // NotSupportedException, so EndSheet is not reached.
               default:
                  throw new NotSupportedException();
            }

            renderTarget.DrawGraphic(lag);
         }

         foreach (LayedOutBorder border in sheetLayout.VisibleBorders)
         {
            // The model rectangle comes from the screen location through the mapping, and the
            // print rectangle comes from PrintLocation; both get the 45-twip shift.
            RectDimension devRect = view.ToModel(border.ScreenLocation);
            devRect.Left += _offset32;
            Rect printRect = OffsetX(border.PrintLocation, _offset32.WpfUnits);
            renderTarget.FillRectangle(printRect, devRect, border.Color);
         }

         IEnumerable<LayedOutCell> visibleText = visibleCells.Where(c => c.HasText);
         foreach (LayedOutCell visibleTextCell in visibleText)
         {
            // Text is skipped for any cell that takes input (unlocked or overridable) when the
            // renderer is presentation-only.
            if (!_isPresentationOnly || visibleTextCell.CellPresentation.LockState == CellPresentationLockState.Normal)
            {
               RenderTextBlock(sheetLayout, view, renderTarget, visibleTextCell, textLayoutEngine, useTextBaseline);
            }
         }

         renderTarget.EndSheet();
      }

      private void Render(IStaticRenderTarget renderTarget, IViewportMapping viewportMapping, ISheetLayout sheetLayout)
      {
         sheetLayout.SetViewportMapping(viewportMapping);
         Render(renderTarget, sheetLayout);
      }

      /// <summary>
      /// Lays out one cell's text, shifts its clipping rectangle by 45 twips, and encloses its
      /// lines in BeginTextBlock and EndTextBlock, giving that rectangle in device and model form.
      /// </summary>
      private static void RenderTextBlock(ISheetLayout layout, IViewportMapping view, IStaticRenderTarget target,
                                          ILayedOutText cell, TextLayoutEngine layoutEngine, bool useTextBaseline)
      {
         LayedOutTextBlock textBlock = layoutEngine.LayoutTextBlock(view, useTextBaseline, cell);
         // Adjust for drawing context vs. calcengine mismatch.
         textBlock.ClippingRect.Left += _offset32;
         RectDimension devCellRect = textBlock.ClippingRect;
         target.BeginTextBlock(layout.ViewportMapping.ToDevice(devCellRect), devCellRect);
         RenderTextBlockLines(layout, textBlock, target);
         target.EndTextBlock();
      }

      /// <summary>
      /// For each line, the chunks first get device positions, then the target turns them into
      /// processed chunks, and each processed chunk is shifted 45 twips and drawn between
      /// BeginTextLine and EndTextLine.
      /// </summary>
      private static void RenderTextBlockLines(ISheetLayout layout, LayedOutTextBlock textBlock, IStaticRenderTarget target)
      {
         foreach (LayedOutTextLine textLine in textBlock.Lines)
         {
            // The layout places a chunk on the page; the targets draw it at its device position
            // (the WPF target sets its own from the same mapping).
            foreach (LayedOutTextChunk chunk in textLine.Chunks)
               chunk.PrintLocation = layout.ViewportMapping.ToDevicePrecise(chunk.DrawPos);
            IEnumerable<ProcessedTextChunk> transformedTextLine = target.ProcessTextChunks(textLine.Chunks);
            target.BeginTextLine();

            foreach (ProcessedTextChunk textChunk in transformedTextLine)
            {
               // Adjust for drawing context vs. calcengine mismatch.
               textChunk.ProcessedDrawPos.X += _offset32;
               // The model draw position and the device print position both get the shift, the
               // latter in WPF units.
               textChunk.ProcessedPrintPos = new Point(textChunk.ProcessedPrintPos.X + _offset32.WpfUnits, textChunk.ProcessedPrintPos.Y);
               target.DrawTextChunk(textChunk);
            }
            target.EndTextLine();
         }
      }
   }
}
