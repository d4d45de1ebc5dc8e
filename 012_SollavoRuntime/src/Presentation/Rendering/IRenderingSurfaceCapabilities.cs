namespace Sollavo.Runtime.Presentation.Rendering
{
    /// <summary>
    /// What a rendering surface can hold, and at what resolution.
    /// </summary>
    public interface IRenderingSurfaceCapabilities
    {
        RenderingSurfaceCanContain CanContain { get; }

        int Dpi { get; }
    }
}
