/*
 * Capabilities for a surface that can hold text only: CanContain always reports Text, and Dpi
 * starts as the constructor value but can be reset.
 */
namespace Sollavo.Runtime.Presentation.Rendering
{
    public class EmptyRenderingSurfaceCapabilities : IRenderingSurfaceCapabilities
    {
        public EmptyRenderingSurfaceCapabilities(int dpi)
        {
            Dpi = dpi;
        }

        #region IRenderingSurfaceCapabilities Members

        public RenderingSurfaceCanContain CanContain
        {
            get { return RenderingSurfaceCanContain.Text; }
        }

        public int Dpi { get; set; }

        #endregion
    }
}
