/*
 * Turns the border formats of visible, laid-out spreadsheet cells into drawable border rectangles,
 * each with an exact print position and a rounded screen position. GetBorders first records the
 * viewport's horizontal scale, which every size-to-pixel conversion here reads. It then maps every
 * sheet position to its cell presentation, so merged cells and corners can inspect their
 * neighbors. Each border whose style is not None becomes a solid rectangle centered on its cell
 * edge, stretched past a corner wherever the line does not continue into the next cell at the same
 * size. Dashed, dotted, hair and double styles then get extra rectangles in the cell's background
 * color, returned after all the base rectangles, that cut gaps into the solid lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Sollavo.Core;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;


namespace Sollavo.Runtime.Presentation.Layout
{
	internal class BorderGenerator
	{
		#region Information about generating overlays for certain types of borders
		/// <summary>
		/// Describes one overlay pattern in border-size units: UnscaledSpan is the stretch of solid
		/// line left visible between gaps and UnscaledLength is the gap painted over it. The
		/// getters turn either value into pixels for the border's orientation.
		/// </summary>
		private class BorderOverlayInfo
		{
			private readonly Func<int, double> _horizontalGetter;
			private readonly Func<int, double> _verticalGetter;

			/// <summary>
			/// The vertical getter comes before the horizontal one in this signature; the
			/// constructor calls below pass both by name.
			/// </summary>
			public BorderOverlayInfo(int unscaledSpan, int unscaledLength, Func<int, double> verticalGetter, Func<int, double> horizontalGetter)
			{
				UnscaledSpan = unscaledSpan;
				UnscaledLength = unscaledLength;
				_verticalGetter = verticalGetter;
				_horizontalGetter = horizontalGetter;
			}

			private int UnscaledLength { get; set; }

			private int UnscaledSpan { get; set; }

			public double GetScaledSpan(bool isHorizontal)
			{
				return isHorizontal ? _horizontalGetter.Invoke(UnscaledSpan) : _verticalGetter.Invoke(UnscaledSpan);
			}

			public double GetScaledLength(bool isHorizontal)
			{
				return isHorizontal ? _horizontalGetter.Invoke(UnscaledLength) : _verticalGetter.Invoke(UnscaledLength);
			}
		}
		#endregion

		#region Information about the border and it's index on the cell
		/// <summary>
		/// Determines which border on a cell (determined by index) is associated with the given ICellBorder
		/// </summary>
		private enum CellBorderIndex
		{
			/// <summary>
			/// Left and Right are vertical edges and Top and Bottom are horizontal ones, as
			/// IsBorderHorizontal decides.
			/// </summary>
			Left = 0,
			Right = 1,
			Top = 2,
			Bottom = 3,
		}

		/// <summary>
		/// Pairs a cell border with the side it sits on and fixes its orientation once, at
		/// construction.
		/// </summary>
		private class CellBorderWithIndex
		{
			public CellBorderWithIndex(ICellBorder border, CellBorderIndex index)
			{
				Index = index;
				Border = border;
				IsHorizontal = IsBorderHorizontal(index);
			}

			public CellBorderIndex Index { get; private set; }

			public ICellBorder Border { get; private set; }

			public bool IsHorizontal { get; private set; }

			public int Size
			{
				get { return Border.Size; }
			}
		}
		#endregion

		/// <summary>
		/// One unit of a border's Size is 1/96 inch before it is scaled to pixels.
		/// </summary>
		private static readonly Dimension BorderThicknessIncrement = Dimension.FromInches(1.0 / 96.0);

		private readonly BorderOverlayInfo _dashInfo;
		private readonly BorderOverlayInfo _dotInfo;
		private readonly BorderOverlayInfo _hairInfo;
		
		/// <summary>
		/// Set at the start of each GetBorders call and read by both pixel conversions, so those
		/// conversions give meaningful results only after GetBorders has recorded a scale.
		/// </summary>
		private PixelScale _horizontalScale;

		/// <summary>
		/// Must be assigned before GetBorders is called with any cells, or GetBorders throws
		/// ArgumentNullException.
		/// </summary>
		public IViewportMapping ViewportMapping { get; set; }

		public BorderGenerator()
		{
			// Dash pattern: 8 units of line, then a 3-unit gap, repeating every 11 units.
			_dashInfo = new BorderOverlayInfo(unscaledSpan: 8, unscaledLength: 3,
				verticalGetter: v => VerticalBorderPixels(v), horizontalGetter: h => HorizontalBorderPixels(h));
			// Dot pattern: 3 units of line, then 2 units of gap.
			_dotInfo = new BorderOverlayInfo(unscaledSpan: 3, unscaledLength: 2,
				verticalGetter: v => VerticalBorderPixels(v), horizontalGetter: h => HorizontalBorderPixels(h));
			// Hair pattern: alternating 1-unit line and 1-unit gap.
			_hairInfo = new BorderOverlayInfo(unscaledSpan: 1, unscaledLength: 1,
				verticalGetter: v => VerticalBorderPixels(v), horizontalGetter: h => HorizontalBorderPixels(h));
		}

		/// <summary>
		/// Converts a size in 1/96-inch units to pixels through the recorded horizontal scale's
		/// pixels-per-length ratio; for example, if that scale maps one inch to 96 pixels, size 2
		/// gives 2 pixels.
		/// </summary>
		private double VerticalBorderPixels(double size)
		{
			var dim = BorderThicknessIncrement * size;
			return dim * _horizontalScale.Pixels / _horizontalScale.Length;
		}

		/// <summary>
		/// Same conversion as VerticalBorderPixels, also through the horizontal scale.
		/// </summary>
		private double HorizontalBorderPixels(double size)
		{
			var dim = BorderThicknessIncrement * size;
			return dim * _horizontalScale.Pixels / _horizontalScale.Length;
		}

		/// <summary>
		/// Returns a rectangle of border thickness that lies along one edge of cellLocation. It
		/// spans the full width for Top and Bottom, or the full height for Left and Right. Example:
		/// a cell (10, 20, 100, 30) with a Bottom border 2 pixels thick gives y = 20 + 30 - 1 = 49
		/// and the rectangle (10, 49, 100, 2).
		/// </summary>
		private Rect GetBorderLocation(Rect cellLocation, CellBorderWithIndex border)
		{
			// Get the starting x/y location of the border rectangle
			double x = cellLocation.X;
			double y = cellLocation.Y;
			if (border.Index == CellBorderIndex.Bottom) y += cellLocation.Height;
			else if (border.Index == CellBorderIndex.Right) x += cellLocation.Width;

			// Get the width/height of the border rectangle
			// The border size measurements are based on the vertical and horizontal increments that are part of CellFormat.
			double thicknessPixels = border.IsHorizontal ? HorizontalBorderPixels(border.Size) : VerticalBorderPixels(border.Size);
			double width = border.IsHorizontal ? cellLocation.Width : thicknessPixels;
			double height = border.IsHorizontal ? thicknessPixels : cellLocation.Height;

			// Shifting by half the thickness centers the line on the edge, so half of it lies over
			// the neighboring cell.
			if (border.IsHorizontal) y -= thicknessPixels / 2.0;
			else x -= thicknessPixels / 2.0;

			return new Rect(x, y, width, height);
		}

		private LayedOutBorder CreateBorder(CellBorderWithIndex borderWithIndex, Rect cellLocation)
		{
			return CreateBorder(borderWithIndex, cellLocation, borderWithIndex.Border.Color);
		}

		/// <summary>
		/// Returns null when the style is None; every caller in this class passes a style other
		/// than None. cellLocation need not be the cell itself: callers pass an overhang-extended
		/// rectangle or a single overlay segment, and the border is placed on that rectangle's
		/// edge.
		/// </summary>
		private LayedOutBorder CreateBorder(CellBorderWithIndex borderWithIndex, Rect cellLocation, Color color)
		{
			var border = borderWithIndex.Border;
			if (border.Style == CellBorderStyle.None) return null;
			var borderLocation = GetBorderLocation(cellLocation, borderWithIndex);

			var layedOutBorder = new LayedOutBorder
			{
				Color = color,
				IsHorizontal = borderWithIndex.IsHorizontal,
				Style = border.Style,
				PrintLocation = borderLocation,
				ScreenLocation = new RectInt
				{
					Left = (int)Math.Round(borderLocation.X), Top = (int)Math.Round(borderLocation.Y),
					Width = (int)Math.Round(borderLocation.Width), Height = (int)Math.Round(borderLocation.Height)
				},
			};
			return layedOutBorder;
		}

		/// <summary>
		/// With no cells this returns at once, before the ViewportMapping check, so an unset
		/// mapping only throws for non-empty input.
		/// </summary>
		public IEnumerable<LayedOutBorder> GetBorders(IEnumerable<LayedOutCell> visiblePositionedCells)
		{
			if (!visiblePositionedCells.Any())
			{
				return Enumerable.Empty<LayedOutBorder>();
			}
			if (ViewportMapping == null) throw new ArgumentNullException("ViewportMapping has not been set.");
			ViewportMapping.GetVerticalScale();
			var horizontalScale = ViewportMapping.GetHorizontalScale();
			// Kept in a field because the pixel conversions, including those reached through the
			// overlay getters, read it rather than taking it as a parameter.
			_horizontalScale = horizontalScale;

			// List of borders that are not overlays (i.e. double dashes) 
			var nonoverlayedBorders = new List<LayedOutBorder>();
			// List of borders that are overlays (i.e. double dashes) 
			var overlayBorders = new List<LayedOutBorder>();

			// Materialized once, so the input is not enumerated again for First and for the main
			// loop.
			var cells = visiblePositionedCells.ToList();

			// This dictionary helps to handle cases when a cell is merged.
			// A merged cell needs to access the neighboring cells of all points on its boundary, so
			// that it can figure out whether they all have the same border size.  Given a matrix
			// position, this dictionary can be indexed to find the cell presentation at that position.
			var neighborMap = new Dictionary<MatrixPos, IMatrixCellPresentation>();
			// All neighbors come from the sheet of the first cell, so every input cell is expected
			// to belong to that sheet. Dictionary.Add throws if two presentations report the same
			// position.
			var matrixCellPresentations = cells.First().CellPresentation.Sheet.SpreadsheetCells.Items;
			foreach (var cellPres in matrixCellPresentations)
			{
				neighborMap.Add(cellPres.CellPosition, cellPres);
			}
			
			// An edge whose border is set on both adjacent cells yields one rectangle from each of
			// those cells.
			foreach (var cell in cells)
			{
				var format = cell.CellPresentation.CellFormat;
				var borders = GetValidBorders(format).ToArray();
				if (borders.Length == 0) continue;

				foreach (var border in borders)
				{
					Rect borderRectWithOverhang = CreateBorderRectWithOverhang(neighborMap, cell, border);

					// CreateBorder cannot return null here, because GetValidBorders has already
					// dropped None styles.
					var layedOutBorder = CreateBorder(border, borderRectWithOverhang);
					nonoverlayedBorders.Add(layedOutBorder);
				}

				// Handle MediumDashed borders and ThinDashed borders
				foreach (var border in borders.Where(b => b.Border.Style == CellBorderStyle.MediumDash || b.Border.Style == CellBorderStyle.ThinDash))
				{
					var dashedBorders = CreateDashedBorderOverlay(border, cell);
					overlayBorders.AddRange(dashedBorders);
				}

				// Handle Hair borders
				foreach (var border in borders.Where(b => b.Border.Style == CellBorderStyle.Hair))
				{
					var hairBorders = CreateHairBorderOverlay(border, cell);
					overlayBorders.AddRange(hairBorders);
				}

				// Handle ThinDot borders
				foreach (var border in borders.Where(b => b.Border.Style == CellBorderStyle.ThinDot))
				{
					var dotBorders = CreateDotBorderOverlay(border, cell);
					overlayBorders.AddRange(dotBorders);
				}

				// Handle Double borders
				foreach (var border in borders.Where(b => b.Border.Style == CellBorderStyle.Double))
				{
					var doubleBorders = CreateDoubleBorderOverlay(border, cell);
					overlayBorders.Add(doubleBorders);
				}
			}

			// All base borders come before all overlays, so drawing the sequence in order paints
			// every gap over the solid line it cuts.
			return nonoverlayedBorders.Concat(overlayBorders);
		}

		/// <summary>
		/// Yields only the sides whose style is not None, in Left, Right, Top, Bottom order; a
		/// format with no borders yields nothing, and GetBorders then skips the cell.
		/// </summary>
		private static IEnumerable<CellBorderWithIndex> GetValidBorders(ICellFormat format)
		{
			if (format.LeftBorder.Style != CellBorderStyle.None)
				yield return new CellBorderWithIndex(format.LeftBorder, CellBorderIndex.Left);
			if (format.RightBorder.Style != CellBorderStyle.None)
				yield return new CellBorderWithIndex(format.RightBorder, CellBorderIndex.Right);
			if (format.TopBorder.Style != CellBorderStyle.None) 
				yield return new CellBorderWithIndex(format.TopBorder, CellBorderIndex.Top);
			if (format.BottomBorder.Style != CellBorderStyle.None)
				yield return new CellBorderWithIndex(format.BottomBorder, CellBorderIndex.Bottom);
		}

		private static bool IsBorderHorizontal(CellBorderIndex index)
		{
			return index == CellBorderIndex.Top || index == CellBorderIndex.Bottom;
		}

		/// <summary>
		/// Builds a ThinSolid border in the cell's pattern background color on the same side and
		/// places it on the cell's plain screen rectangle, without overhang, so it is centered on
		/// the same edge as the base border.
		/// </summary>
		private LayedOutBorder CreateDoubleBorderOverlay(CellBorderWithIndex border, LayedOutCell cell)
		{
			var cellBorder = CellBorders.Create(CellBorderStyle.ThinSolid, cell.CellPresentation.CellFormat.PatternBackgroundColor);
			var newBorderWithIndex = new CellBorderWithIndex(cellBorder, border.Index); 
			return CreateBorder(newBorderWithIndex, cell.ScreenLocation.ToRect());
		}

		private IEnumerable<LayedOutBorder> CreateDashedBorderOverlay(CellBorderWithIndex border, LayedOutCell cell)
		{
			double span = _dashInfo.GetScaledSpan(border.IsHorizontal);
			double length = _dashInfo.GetScaledLength(border.IsHorizontal); 
			return CreateDashDotOverlay(border, cell, span, length);
		}

		private IEnumerable<LayedOutBorder> CreateDotBorderOverlay(CellBorderWithIndex border, LayedOutCell cell)
		{
			double span = _dotInfo.GetScaledSpan(border.IsHorizontal);
			double length = _dotInfo.GetScaledLength(border.IsHorizontal); 
			return CreateDashDotOverlay(border, cell, span, length);
		}

		private IEnumerable<LayedOutBorder> CreateHairBorderOverlay(CellBorderWithIndex border, LayedOutCell cell)
		{
			double span = _hairInfo.GetScaledSpan(border.IsHorizontal);
			double length = _hairInfo.GetScaledLength(border.IsHorizontal); 
			return CreateDashDotOverlay(border, cell, span, length);
		}

		/// <summary>
		/// Places gap rectangles along the border at a fixed period of span + length, anchored to
		/// absolute screen coordinates so the pattern lines up across adjacent cells. Each gap is
		/// length long and drawn with the original border's style and size, but in the background
		/// color.
		/// </summary>
		private IEnumerable<LayedOutBorder> CreateDashDotOverlay(CellBorderWithIndex border, LayedOutCell cell, double span, double length)
		{
			var overlayBorders = new List<LayedOutBorder>();
			var cellLocation = cell.ScreenLocation;
			int lowerBound = border.IsHorizontal ? cellLocation.Left : cellLocation.Top;
			int upperBound = lowerBound + (border.IsHorizontal ? cellLocation.Width : cellLocation.Height);

			// The first gap starts where the absolute position modulo span + length equals span.
			// Example: span 8, length 3, lowerBound 100: 100 % 11 = 1, so startingPoint = 7 and
			// gaps start at 107, 118, 129. With lowerBound 10 the remainder 10 exceeds span, so
			// startingPoint is -2 and the first gap starts at 8, before the cell.
			double startingPoint = span - (lowerBound % (span + length));
			// Only a gap's start is checked against upperBound, so the last gap can reach past the
			// cell's far edge.
			for (double step = lowerBound + startingPoint; step < upperBound; step += span + length)
			{
				Rect borderRect;
				if (border.IsHorizontal)
				{
					// This rectangle is passed to CreateBorder as if it were a cell, so the gap
					// lands on its top or bottom edge, which is the cell's own edge, with the
					// border's thickness.
					borderRect = new Rect(x: step, y: cellLocation.Top, width: length, height: cellLocation.Height);
				}
				else
				{
					borderRect = new Rect(x: cellLocation.Left, y: step, width: cellLocation.Width, height: length);
				}

				var layedOutBorder = CreateBorder(border, borderRect, cell.CellPresentation.CellFormat.PatternBackgroundColor); 
				overlayBorders.Add(layedOutBorder);
			}

			return overlayBorders;
		}

		/// <summary>
		/// Returns the largest of two or more integers; with no extra arguments it is Math.Max of
		/// the first two.
		/// </summary>
		private static int Max(int first, int second, params int[] others)
		{
			var max = Math.Max(first, second);
			foreach (var other in others)
			{
				max = Math.Max(max, other);
			}
			return max;
		}

		/// <summary>
		/// Get's the size of the border on the given neighboring cell.
		/// NOTE: If the neighbor presentation is a merged cell, it's border will only count in the size if
		/// the index specifies a side of the merge that neighbors the proposed border.
		/// </summary>
		private static int GetNeighborBorderSize(IMatrixCellPresentation neighbor, CellBorderIndex index)
		{
			// A missing neighbor, or one without a format, counts as size 0. So does a neighbor
			// inside a merged range that is not on the requested side of that range; asking for
			// Left on a cell outside the range's left column gives 0.
			if (neighbor == null) return 0;
			var format = neighbor.CellFormat;
			if (format == null) return 0;
			var neighborRange = neighbor.MergedRange;
			var neighborCell = neighbor.CellPosition;
			switch (index)
			{
				case CellBorderIndex.Left:
					if (neighborRange.LeftColCells.Contains(neighborCell)) return format.LeftBorder.Size;
					break;
				case CellBorderIndex.Right:
					if (neighborRange.RightColCells.Contains(neighborCell)) return format.RightBorder.Size;
					break;
				case CellBorderIndex.Top:
					if (neighborRange.TopRowCells.Contains(neighborCell)) return format.TopBorder.Size;
					break;
				case CellBorderIndex.Bottom:
					if (neighborRange.BottomRowCells.Contains(neighborCell)) return format.BottomBorder.Size;
					break;
			}
			return 0;
		}

		/// <summary>
		/// Creates the rectangle that the border will consume, but with an overhang.
		/// This method is only called for non-overlayed borders.
		/// Overhang will be SPECIFIED THICKER  side of the incoming border, or the side of the neighboring cell that
		/// is thicker and perpendicular to the incoming border.
		/// </summary>
		/// <param name="neighborMap">A dictionary that maps matrix positions to the presentation at that position</param>
		/// <param name="cell">The cell to generate border drawing rectangles for</param>
		/// <param name="border">The incoming border to draw</param>
		/// <returns>The rectangle that should be used to draw the border</returns>
		private Rect CreateBorderRectWithOverhang(Dictionary<MatrixPos, IMatrixCellPresentation> neighborMap, LayedOutCell cell, CellBorderWithIndex border)
		{
			// The rectangle starts as the cell's screen rectangle and is only lengthened along the
			// border, by half a corner thickness at each end that needs it. CreateBorder then
			// centers the line on the matching edge of this rectangle.
			var rect = cell.ScreenLocation.ToRect();
			var format = cell.CellPresentation.CellFormat;

			/*
			 * The neighborCheckers handle cases when a cell is merged.  A merged cell needs to access
			 * the neighboring cells of all points on its boundary, so that it can figure out whether
			 * they all have the same border size. 
			 */
			var neighborCheckers = (IMatrixCellPresentation)cell.CellPresentation;
			// Corner cells of the merged range: Left borders look past the first top and first
			// bottom cells, Right borders past the last ones, Top borders past both ends of the
			// top row, and Bottom borders past both ends of the bottom row.
			var firstTopNeighbor = neighborCheckers.MergedRange.TopRowCells.First();
			var lastTopNeighbor = neighborCheckers.MergedRange.TopRowCells.Last();
			var firstBottomNeighbor = neighborCheckers.MergedRange.BottomRowCells.First();
			var lastBottomNeighbor = neighborCheckers.MergedRange.BottomRowCells.Last();

			int size = border.Size;

			// At each end, the code checks both cells that share the continuing edge. If the line
			// does not go on into them at the same size, that end is extended by half the thickest
			// perpendicular border meeting at the corner, or by half this border's own size when
			// all of those are 0.
			if (border.Index == CellBorderIndex.Left)
			{
				var above = neighborMap.GetOrAddDefault(firstTopNeighbor.Above);
				var aboveLeft = neighborMap.GetOrAddDefault(firstTopNeighbor.AboveLeft);
				// Example: a Left border of size 2 whose cell above has a Left border of size 1
				// triggers the extension. If this cell's Top is 3 and the other three sizes are 0,
				// the maximum is 3 and the extension is HorizontalBorderPixels(1.5), which is 1.5
				// pixels at 96 pixels per inch. Y then moves up 1.5 and Height grows by 1.5.
				if ((GetNeighborBorderSize(above, CellBorderIndex.Left) != size) || (GetNeighborBorderSize(aboveLeft, CellBorderIndex.Right) != size))
				{
					var toLeft = neighborMap.GetOrAddDefault(firstTopNeighbor.ToLeft);

					var topBorderSize = format.TopBorder.Size;
					var leftNeighborBottom = GetNeighborBorderSize(above, CellBorderIndex.Bottom);
					var leftNeighborBottomLeft = GetNeighborBorderSize(aboveLeft, CellBorderIndex.Bottom);
					var topCornerBorderSize = GetNeighborBorderSize(toLeft, CellBorderIndex.Top);
					var maxThickness = Max(topBorderSize, topCornerBorderSize, leftNeighborBottom, leftNeighborBottomLeft);
					// Dividing by 2.0 keeps the half unit for odd sizes rather than truncating it.
					var heightExtension = HorizontalBorderPixels(((maxThickness == 0) ? size : maxThickness) / 2.0);
					rect.Y = rect.Y - heightExtension;
					rect.Height = rect.Height + heightExtension;
				}

				var below = neighborMap.GetOrAddDefault(firstBottomNeighbor.Below);
				var belowLeft = neighborMap.GetOrAddDefault(firstBottomNeighbor.BelowLeft);
				if ((GetNeighborBorderSize(below, CellBorderIndex.Left) != size) || (GetNeighborBorderSize(belowLeft, CellBorderIndex.Right) != size))
				{
					var toLeft = neighborMap.GetOrAddDefault(firstBottomNeighbor.ToLeft);

					var bottomBorderSize = format.BottomBorder.Size;
					var leftNeighborTop = GetNeighborBorderSize(below, CellBorderIndex.Top);
					var leftNeighborTopLeft = GetNeighborBorderSize(belowLeft, CellBorderIndex.Top);
					var bottomCornerBorderSize = GetNeighborBorderSize(toLeft, CellBorderIndex.Bottom);
					var maxThickness = Max(bottomBorderSize, leftNeighborTop, leftNeighborTopLeft, bottomCornerBorderSize);
					var heightExtension = HorizontalBorderPixels(((maxThickness == 0) ? size : maxThickness) / 2.0);
					// At the bottom end only Height grows, since the rectangle's top stays where
					// it is.
					rect.Height = rect.Height + heightExtension;
				}
				
			}
			else if (border.Index == CellBorderIndex.Right)
			{
				// Mirror of the Left case, taken at the right end of the merged range's top and
				// bottom rows.
				var above = neighborMap.GetOrAddDefault(lastTopNeighbor.Above);
				var aboveRight = neighborMap.GetOrAddDefault(lastTopNeighbor.AboveRight);
				if ((GetNeighborBorderSize(above,		CellBorderIndex.Right)	!= size) ||
				    (GetNeighborBorderSize(aboveRight,	CellBorderIndex.Left)	!= size))
				{
					var toRight						= neighborMap.GetOrAddDefault(lastTopNeighbor.ToRight);
					var topBorderSize	 			= format.TopBorder.Size;
					var rightNeighborBottom 		= GetNeighborBorderSize(above,			CellBorderIndex.Bottom);
					var rightNeighborBottomRight 	= GetNeighborBorderSize(aboveRight,	CellBorderIndex.Bottom);
					var topCornerBorderSize 		= GetNeighborBorderSize(toRight,		CellBorderIndex.Top);
					var maxThickness 				= Max(topBorderSize, topCornerBorderSize, rightNeighborBottom, rightNeighborBottomRight);
					var heightExtension				= HorizontalBorderPixels(((maxThickness == 0) ? size : maxThickness) / 2.0);
					rect.Y = rect.Y - heightExtension;
					rect.Height = rect.Height + heightExtension;
				}

				var below = neighborMap.GetOrAddDefault(lastBottomNeighbor.Below);
				var belowRight = neighborMap.GetOrAddDefault(lastBottomNeighbor.BelowRight);
				if ((GetNeighborBorderSize(below,		CellBorderIndex.Right)	!= size) ||
				    (GetNeighborBorderSize(belowRight,	CellBorderIndex.Left)	!= size))
				{
					var toRight						= neighborMap.GetOrAddDefault(lastBottomNeighbor.ToRight);
					var bottomBorderSize			= format.BottomBorder.Size;
					var rightNeighborTop			= GetNeighborBorderSize(below,			CellBorderIndex.Top);
					var rightNeighborTopRight		= GetNeighborBorderSize(belowRight, 	CellBorderIndex.Top);
					var bottomCornerBorderSize    	= GetNeighborBorderSize(toRight,	 	CellBorderIndex.Bottom);
					var maxThickness				= Max(bottomBorderSize, rightNeighborTop, rightNeighborTopRight, bottomCornerBorderSize);
					var heightExtension				= HorizontalBorderPixels(((maxThickness == 0) ? size : maxThickness) / 2.0);
					rect.Height = rect.Height + heightExtension;
				}
			}
			else if (border.Index == CellBorderIndex.Top)
			{
				// For horizontal borders the corners are checked sideways: whether the cell to the
				// left continues the Top line at the same size, and whether the cell above-left
				// has a matching Bottom. The extension uses the thickest vertical border meeting
				// there, converted with VerticalBorderPixels.
				var left 			= neighborMap.GetOrAddDefault(firstTopNeighbor.ToLeft);
				var aboveLeft 		= neighborMap.GetOrAddDefault(firstTopNeighbor.AboveLeft);
				if ((GetNeighborBorderSize(left, CellBorderIndex.Top) != size) ||
				    (GetNeighborBorderSize(aboveLeft, CellBorderIndex.Bottom) != size))
				{
					var above = neighborMap.GetOrAddDefault(firstTopNeighbor.Above);

					var leftBorderSize 		= format.LeftBorder.Size;
					var aboveLeftBorderTop  = GetNeighborBorderSize(above, CellBorderIndex.Left);
					var aboveLeftBorderRight= GetNeighborBorderSize(aboveLeft, CellBorderIndex.Right);
					var leftNeighborBR		= GetNeighborBorderSize(left, CellBorderIndex.Right);

					var maxThickness 	= Max(leftBorderSize, aboveLeftBorderTop, aboveLeftBorderRight, leftNeighborBR);
					var widthExtension 	= VerticalBorderPixels(((maxThickness == 0) ? size : maxThickness) / 2.0);
					rect.X -= widthExtension;
					rect.Width = rect.Width + widthExtension;
				}

				// At the right end only Width grows, because X stays at the cell's left side.
				var right		= neighborMap.GetOrAddDefault(lastTopNeighbor.ToRight);
				var aboveRight	= neighborMap.GetOrAddDefault(lastTopNeighbor.AboveRight);
				if ((GetNeighborBorderSize(right,		CellBorderIndex.Top)	!= size) ||
					(GetNeighborBorderSize(aboveRight,	CellBorderIndex.Bottom)	!= size))
				{
					var above = neighborMap.GetOrAddDefault(lastTopNeighbor.Above);

					var rightBorderSize 	= format.RightBorder.Size;
					var aboveRightBorderRight = GetNeighborBorderSize(above, CellBorderIndex.Right);
					var aboveRightBorderLeft   = GetNeighborBorderSize(aboveRight, CellBorderIndex.Left);
					var rightNeighborBorder = GetNeighborBorderSize(right, CellBorderIndex.Left);

					var maxThickness 	= Max(rightBorderSize, aboveRightBorderRight, aboveRightBorderLeft, rightNeighborBorder);
					var widthExtension 	= VerticalBorderPixels(((maxThickness == 0) ? size : maxThickness) / 2.0);
					rect.Width += widthExtension;
				}
			}
			else
			{
				// Same as the Top case, but using the bottom row's end cells, the Bottom borders
				// of the cells to the side and the Top borders of the cells diagonally below.
				var left 			= neighborMap.GetOrAddDefault(firstBottomNeighbor.ToLeft);
				var belowLeft 		= neighborMap.GetOrAddDefault(firstBottomNeighbor.BelowLeft);
				if ((GetNeighborBorderSize(left, CellBorderIndex.Bottom) != size) ||
				    (GetNeighborBorderSize(belowLeft, CellBorderIndex.Top) != size))
				{
					var below = neighborMap.GetOrAddDefault(firstBottomNeighbor.Below);

					var leftBorderSize 		= format.LeftBorder.Size;
					var belowLeftBorderBottom  = GetNeighborBorderSize(below, CellBorderIndex.Left);
					var belowLeftBorderRight= GetNeighborBorderSize(belowLeft, CellBorderIndex.Right);
					var leftNeighborBorder		= GetNeighborBorderSize(left, CellBorderIndex.Right);

					var maxThickness 	= Max(leftBorderSize, belowLeftBorderBottom, belowLeftBorderRight, leftNeighborBorder);
					var widthExtension 	= VerticalBorderPixels(((maxThickness == 0) ? size : maxThickness) / 2.0);
					rect.X = rect.X - widthExtension;
					rect.Width = rect.Width + widthExtension;
				}

				var right		= neighborMap.GetOrAddDefault(lastBottomNeighbor.ToRight);
				var belowRight	= neighborMap.GetOrAddDefault(lastBottomNeighbor.BelowRight);
				if ((GetNeighborBorderSize(right,		CellBorderIndex.Bottom)	!= size) ||
					(GetNeighborBorderSize(belowRight,	CellBorderIndex.Top)	!= size))
				{
					var below = neighborMap.GetOrAddDefault(lastBottomNeighbor.Below);

					var rightBorderSize 	= format.RightBorder.Size;
					var belowRightBorderRight = GetNeighborBorderSize(below, CellBorderIndex.Right);
					var belowRightBorderLeft   = GetNeighborBorderSize(belowRight, CellBorderIndex.Left);
					var rightNeighborBorder = GetNeighborBorderSize(right, CellBorderIndex.Left);

					var maxThickness 	= Max(rightBorderSize, belowRightBorderRight, belowRightBorderLeft, rightNeighborBorder);
					var widthExtension 	= VerticalBorderPixels(((maxThickness == 0) ? size : maxThickness) / 2.0);
					rect.Width += widthExtension;
				}
			}

			return rect;
		}
	}
}
