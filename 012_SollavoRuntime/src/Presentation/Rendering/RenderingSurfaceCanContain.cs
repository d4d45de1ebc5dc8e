namespace Sollavo.Runtime.Presentation.Rendering
{
    /// <summary>
    /// The kinds of content a rendering surface can hold.
    /// </summary>
    public enum RenderingSurfaceCanContain
    {
        Text
    }
}
