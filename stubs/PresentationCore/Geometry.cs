// Stand-in for WPF's geometries and drawing context (System.Windows.Media, PresentationCore): the
// types and members 012's StaticSheetRenderer names for WPF's pattern fills, so that it runs on
// the GDI+ and HTML targets, which never reach those fills. Nothing is drawn with them here.
namespace System.Windows.Media
{
    public abstract class Geometry
    {
    }

    public sealed class RectangleGeometry : Geometry
    {
        public RectangleGeometry(Rect rect)
        {
        }
    }

    public enum GeometryCombineMode
    {
        Union = 0,
        Exclude = 3
    }

    public sealed class CombinedGeometry : Geometry
    {
        public CombinedGeometry(GeometryCombineMode geometryCombineMode, Geometry geometry1, Geometry geometry2)
        {
        }
    }

    public abstract class DrawingContext
    {
        public abstract void PushClip(Geometry clipGeometry);

        public abstract void DrawRectangle(Brush brush, Pen pen, Rect rectangle);

        public abstract void Pop();
    }
}
