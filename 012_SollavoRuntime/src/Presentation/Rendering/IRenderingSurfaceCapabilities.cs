namespace Sollavo.Runtime.Presentation.Rendering
{
    /// <summary>
    /// What a rendering surface can hold, and at what resolution; nothing is read through it yet.
    /// </summary>
    public interface IRenderingSurfaceCapabilities
    {
    }
}
