namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// A coloured rectangle placed on a sheet layout; nothing is read through it yet.
    /// </summary>
    public interface ILayedOutRectangle
    {
    }
}
