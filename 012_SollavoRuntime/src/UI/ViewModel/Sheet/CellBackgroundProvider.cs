/*
 * Builds the WPF brush that fills a spreadsheet cell's background from its pattern style and two
 * pattern colors, and builds clip geometries for the line-style patterns. GetCellBackgroundBrush
 * handles None and Solid directly, then looks in a static cache keyed by the style and both
 * colors. On a miss it either makes a flat gray brush for styles listed in the replacement table
 * or calls CreateTiledBrush. CreateTiledBrush paints a small grid of one-unit squares chosen by a
 * TileMold and repeats that grid as a DrawingBrush. CreatePatternClips separately yields frozen
 * geometries made of stripes spaced four units apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Runtime.Presentation;
using System.Windows;
using System.Windows.Media;
using Color = System.Windows.Media.Color;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    internal static class CellBackgroundProvider
    {
        /// <summary>
        /// Describes one pattern tile as a Width by Height grid of unit squares plus a picker that,
        /// given (x, y, background, foreground), returns the brush for that square; for the 2x2
        /// ExcelPattern1 mold, (0,0) and (1,1) get background and the other two get foreground,
        /// giving a checkerboard.
        /// </summary>
        private class TileMold
        {
            public Func<int, int, Brush, Brush, Brush> BrushPicker { get; private set; }
            public int Width { get; private set; }
            public int Height { get; private set; }

            public TileMold(int width, int height, Func<int, int, Brush, Brush, Brush> brushPicker)
            {
                Width = width;
                Height = height;
                BrushPicker = brushPicker;
            }
        }

        /// <summary>
        /// Holds both the flat replacement brushes and the tiled brushes. The key uses the format's
        /// color Html strings, not the brush arguments, so a later call with different brushes but
        /// the same style and colors gets the brush built by the first call.
        /// </summary>
        private static readonly Dictionary<Tuple<CellPatternStyle, string, string>, Brush> TileCache = new Dictionary<Tuple<CellPatternStyle, string, string>, Brush>();
        /// <summary>
        /// Consulted only when CachingEnabled is true; otherwise GetBrush creates a new
        /// SolidColorBrush on every call.
        /// </summary>
        private static readonly Dictionary<Color, Brush> BrushCache = new Dictionary<Color, Brush>();
        private static bool CachingEnabled = false;

        /// <summary>
        /// Any style other than None or Solid that is missing both here and in the replacement
        /// table makes CreateTiledBrush throw KeyNotFoundException. For example ExcelPattern4 is
        /// 1x4 with rows 0 and 1 foreground and rows 2 and 3 background, giving 2-unit stripes
        /// every 4 units.
        /// </summary>
        private static readonly Dictionary<CellPatternStyle, TileMold> _tileMolds = new Dictionary<CellPatternStyle, TileMold>()
        {
            { CellPatternStyle.ExcelPattern1, new TileMold(2, 2, (x, y, b, f) => (x + y) % 2 == 0 ? b : f) },
            { CellPatternStyle.ExcelPattern2, new TileMold(4, 2, (x, y, b, f) => ((x == 3 && y == 0) || (x == 1 && y == 1)) ? b : f) },
            { CellPatternStyle.ExcelPattern3, new TileMold(4, 2, (x, y, b, f) => ((x == 0 && y == 0) || (x == 2 && y == 1)) ? f : b) },
            { CellPatternStyle.ExcelPattern4, new TileMold(1, 4, (x, y, b, f) => y <2 ? f : b) },
            { CellPatternStyle.ExcelPattern5, new TileMold(4, 1, (x, y, b, f) => x == 1 || x == 2 ? f : b) },
            { CellPatternStyle.ExcelPattern6, new TileMold(4, 4, (x, y, b, f) => x == y || (x+1) % 4 == y ? f : b) },
            { CellPatternStyle.ExcelPattern7, new TileMold(4, 4, (x, y, b, f) => ((x +y) % 4 == 0) || ((x-1+y) % 4 == 0) ? b :f) },
            { CellPatternStyle.ExcelPattern8, new TileMold(4, 4, (x, y, b, f) => ((x <= 1 && y <= 1) || (x >= 2 && y >= 2)) ? f : b) },
            { CellPatternStyle.ExcelPattern9, new TileMold(4, 4, (x, y, b, f) => ((y == 0 && x < 2) || (y == 2 && x > 1)) ? b : f) },
            { CellPatternStyle.ExcelPattern10, new TileMold(1, 4, (x, y, b, f) => y == 2 ? f : b) },
            { CellPatternStyle.ExcelPattern11, new TileMold(4, 1, (x, y, b, f) => x == 3 ? f : b) },
            { CellPatternStyle.ExcelPattern12, new TileMold(4, 4, (x, y, b, f) => x == y ? f : b) },
            { CellPatternStyle.ExcelPattern13, new TileMold(4, 4, (x, y, b, f) => x + y == 3 ? f : b) },
            { CellPatternStyle.ExcelPattern14, new TileMold(4, 4, (x, y, b, f) => x == 2 || y == 1 ? f : b) },
            { CellPatternStyle.ExcelPattern15, new TileMold(4, 4, (x, y, b, f) => x == y || (x == 1 && y == 3) || (x == 3 && y == 1) ? f : b) },
            { CellPatternStyle.ExcelPattern16, new TileMold(4, 4, (x, y, b, f) => (x == 2 && y == 0) || (x == 0 && y == 2) ? f : b) },
            { CellPatternStyle.ExcelPattern17, new TileMold(8, 4, (x, y, b, f) => ((x == 0 && y == 0) || (x == 4 && y == 2)) ? f : b) },
        };

        /// <summary>
        /// Styles listed here are drawn as one opaque gray that ignores the cell's own colors, and
        /// this check runs before the mold lookup, so their molds are never used. Each color pair
        /// still gets its own cache entry, even though every entry for a style holds the same gray.
        /// </summary>
        private static Dictionary<CellPatternStyle, Color> _solidColorReplacements = new Dictionary<CellPatternStyle, Color>()
        {
            { CellPatternStyle.ExcelPattern1, Color.FromArgb(255, 188, 188, 188) },
            { CellPatternStyle.ExcelPattern2, Color.FromArgb(255, 136, 136, 136) },
            { CellPatternStyle.ExcelPattern3, Color.FromArgb(255, 225, 225, 225) },
            { CellPatternStyle.ExcelPattern8, Color.FromArgb(255, 188, 188, 188) },
            { CellPatternStyle.ExcelPattern9, Color.FromArgb(255, 136, 136, 136) },
            { CellPatternStyle.ExcelPattern15, Color.FromArgb(255, 208, 208, 208) },
            { CellPatternStyle.ExcelPattern16, Color.FromArgb(255, 234, 234, 234) },
            { CellPatternStyle.ExcelPattern17, Color.FromArgb(255, 240, 240, 240) },
        };

        /// <summary>
        /// Lets callers find out which styles are drawn as a flat gray rather than from the cell's
        /// colors.
        /// </summary>
        internal static IEnumerable<CellPatternStyle> ColorReplacedStyles
        {
            get { return _solidColorReplacements.Keys ; }
        }

        internal static Brush GetBrush(Color color)
        {
            return CachingEnabled ? BrushCache.GetOrAdd(color, c => new SolidColorBrush(c)) : new SolidColorBrush(color);
        }

        internal static Brush GetCellBackgroundBrush(ICellFormat cellFormat)
        {
            var background = GetBrush(cellFormat.PatternBackgroundColor.ToWindowsMediaColor());
            var foreground = GetBrush(cellFormat.PatternForegroundColor.ToWindowsMediaColor());

            return GetCellBackgroundBrush(cellFormat, background, foreground);
        }

        internal static Brush GetCellBackgroundBrush(ICellFormat cellFormat, Brush background, Brush foreground)
        {
            // None gives the shared transparent brush and is never cached.
            if (cellFormat.PatternStyle == CellPatternStyle.None)
                return Brushes.Transparent;

            // Solid returns the foreground brush itself, so the pattern foreground color is the
            // fill.
            if (cellFormat.PatternStyle == CellPatternStyle.Solid)
                return foreground;

            Brush brush;
            // The lookup comes before the replacement check, so both flat and tiled brushes are
            // built only once per key.
            var key = GetCacheKey(cellFormat);
            if (TileCache.TryGetValue(key, out brush))
                return brush;

            Color solidColor;
            if (_solidColorReplacements.TryGetValue(cellFormat.PatternStyle, out solidColor))
            {
                brush = new SolidColorBrush(solidColor);
                // Freezing makes the cached brush unmodifiable so it can be shared by every cell
                // with the same key.
                brush.Freeze();
                TileCache.Add(key, brush);
                return brush;
            }

            return CreateTiledBrush(cellFormat, background, foreground);
        }

        private static Brush CreateTiledBrush(ICellFormat format, Brush background, Brush foreground)
        {
            Brush brush;
            // Throws KeyNotFoundException for a style that has no mold.
            var tileMold = _tileMolds[format.PatternStyle];
            var group = new DrawingGroup();
            // Adds one drawing per grid square, so a 4x4 mold yields 16 drawings and background
            // squares are drawn too.
            for (var x = 0; x < tileMold.Width; x++)
                for (var y = 0; y < tileMold.Height; y++)
                {
                    brush = tileMold.BrushPicker(x, y, background, foreground);
                    group.Children.Add(CreateColoredPoint(x, y, brush));
                }
            var tileBrush = CreateTileBrush(group);
            // Frozen before caching because the same instance is handed to many cells.
            tileBrush.Freeze();
            // Uses Add, so this key must not already be in the cache; GetCellBackgroundBrush
            // checks for it before calling here.
            TileCache.Add(GetCacheKey(format), tileBrush);
            return tileBrush;
        }

        private static GeometryDrawing CreateColoredPoint(int x, int y, Brush brush) 
        {
            // A null pen means no outline, so neighboring unit squares meet edge to edge with no
            // overlap.
            return new GeometryDrawing(brush, null, new RectangleGeometry(new Rect(x, y, 1, 1)));
        }

        private static Brush CreateTileBrush(DrawingGroup group)
        {
            // The viewport is in absolute units and equals the group bounds, so one mold unit
            // becomes one device-independent unit. Because every square is drawn, the bounds match
            // the mold size; for the 8x4 ExcelPattern17 the viewport is 8 by 4.
            var brush = new DrawingBrush()
            {
                Drawing = group,
                TileMode = TileMode.Tile,
                Stretch = Stretch.UniformToFill,
                ViewportUnits = BrushMappingMode.Absolute,
                Viewport = new Rect(0, 0, group.Bounds.Width, group.Bounds.Height),
            };
            return brush;
        }

        private static Tuple<CellPatternStyle, string, string> GetCacheKey(ICellFormat format)
        {
            // Colors are compared by their Html strings, so two colors with the same Html text
            // share one entry.
            return Tuple.Create(format.PatternStyle, format.PatternForegroundColor.Html, format.PatternBackgroundColor.Html);
        }

        public static IEnumerable<Geometry> CreatePatternClips(Rect rect, CellPatternStyle pattern)
        {
            // ToList runs the iterator once, so each geometry is frozen exactly once and the
            // caller gets a list rather than a lazy sequence.
            var clips = CreatePatternClipsInternal(rect, pattern).ToList();
            clips.ForEach(clip=>clip.Freeze());
            return clips;
        }

        private static IEnumerable<Geometry> CreatePatternClipsInternal(Rect rect, CellPatternStyle pattern)
        {
            // Styles without a case, including None, Solid and the replacement-only styles, yield
            // no geometry.
            switch (pattern)
            {
                case CellPatternStyle.ExcelPattern4:
                    yield return CreateHorizontalLineClip(rect, 2);
                    break;
                case CellPatternStyle.ExcelPattern5:
                    yield return CreateVerticalLineClip(rect, 2);
                    break;
                case CellPatternStyle.ExcelPattern6:
                    yield return CreateBackslashDiagonal(rect, 2);
                    break;
                case CellPatternStyle.ExcelPattern7:
                    yield return CreateForwardslashDiagonal(rect, 2);
                    break;
                case CellPatternStyle.ExcelPattern10:
                    yield return CreateHorizontalLineClip(rect, 3);
                    break;
                case CellPatternStyle.ExcelPattern11:
                    yield return CreateVerticalLineClip(rect, 3);
                    break;
                case CellPatternStyle.ExcelPattern12:
                    yield return CreateBackslashDiagonal(rect, 3);
                    break;
                case CellPatternStyle.ExcelPattern13:
                    yield return CreateForwardslashDiagonal(rect, 3);
                    break;
                case CellPatternStyle.ExcelPattern14:
                    yield return CreateHorizontalLineClip(rect, 1);
                    yield return CreateVerticalLineClip(rect, 1);
                    break;
                case CellPatternStyle.ExcelPattern15:
                    yield return CreateBackslashDiagonal(rect, 1);
                    yield return CreateForwardslashDiagonal(rect, 1);
                    break;
            }
        }

        private static Geometry CreateHorizontalLineClip(Rect rect, int thickness = 3)
        {
            var gap = 4;
            var clip = new CombinedGeometry();
            // Stripes start one thickness below the top and repeat every 4 units; with top 0,
            // bottom 10 and thickness 2 the stripes cover y 2 to 4 and 6 to 8. Each pass wraps the
            // previous union in a new CombinedGeometry, so nesting grows with the height.
            for (var y = rect.Top + thickness; y < rect.Bottom; y += gap)
            {
                var line = new Rect(rect.Left, y, rect.Width, thickness);
                var rectangle = new RectangleGeometry(line);
                clip = new CombinedGeometry(GeometryCombineMode.Union, clip, rectangle);
            }
            return clip;
        }

        private static Geometry CreateVerticalLineClip(Rect rect, int thickness = 3)
        {
            var gap = 4;
            var clip = new CombinedGeometry();
            // Works like the horizontal version along x: with left 0, right 10 and thickness 3,
            // bars cover x 3 to 6 and 7 to 10.
            for (var x = rect.Left + thickness; x < rect.Right; x += gap)
            {
                var line = new Rect(x, rect.Top, thickness, rect.Height);
                var rectangle = new RectangleGeometry(line);
                clip = new CombinedGeometry(GeometryCombineMode.Union, clip, rectangle);
            }
            return clip;
        }

        private static Geometry CreateBackslashDiagonal(Rect rect, int thickness = 3)
        {
            var gapX = 4;
            var gapY = 4;
            var clip = new CombinedGeometry();

            // A horizontal skew of 45 degrees about each bar's top-left shifts points right by one
            // unit per unit down. This turns vertical bars starting along the top edge into
            // down-right diagonals.
            for (var x = rect.Left; x < rect.Right; x += gapX)
            {
                var line = new Rect(x, rect.Top, thickness, rect.Height);
                var transform = new SkewTransform(45, 0, x, rect.Top);
                var rectangle = new RectangleGeometry(line, 0, 0, transform);
                clip = new CombinedGeometry(GeometryCombineMode.Union, clip, rectangle);
            }

            // A vertical skew of 45 degrees about the left edge lowers points by one unit per unit
            // right. This adds the diagonals that start along the left edge, offset by 4 minus
            // thickness from the top.
            for (var y = rect.Top + (gapY - thickness); y < rect.Bottom; y += gapY)
            {
                var line = new Rect(rect.Left, y, rect.Width, thickness);
                var transform = new SkewTransform(0, 45, rect.Left, y);
                var rectangle = new RectangleGeometry(line, 0, 0, transform);
                clip = new CombinedGeometry(GeometryCombineMode.Union, clip, rectangle);
            }

            return clip;
        }

        private static Geometry CreateForwardslashDiagonal(Rect rect, int thickness = 3)
        {
            var gapX = 4;
            var gapY = 4;
            var clip = new CombinedGeometry();

            // A skew of minus 45 degrees leans each bar from the top edge down and to the left,
            // making forward-slash diagonals.
            for (var x = rect.Left; x < rect.Right; x += gapX)
            {
                var line = new Rect(x, rect.Top, thickness, rect.Height);
                var transform = new SkewTransform(-45, 0, x, rect.Top);
                var rectangle = new RectangleGeometry(line, 0, 0, transform);
                clip = new CombinedGeometry(GeometryCombineMode.Union, clip, rectangle);
            }

            // The vertical skew is centered on the right edge, so each band from the right edge
            // drops one unit per unit to the left. Starting two units above the top makes the
            // first band cross the corner.
            for (var y = rect.Top - 2; y < rect.Bottom; y += gapY)
            {
                var line = new Rect(rect.Left, y, rect.Width, thickness);
                var transform = new SkewTransform(0, -45, rect.Right, y);
                var rectangle = new RectangleGeometry(line, 0, 0, transform);
                clip = new CombinedGeometry(GeometryCombineMode.Union, clip, rectangle);
            }

            return clip;
        }
    }
}
