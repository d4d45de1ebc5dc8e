namespace Sollavo.Core
{
    /// <summary>
    /// An adapter that hands out the object it wraps.
    /// </summary>
    public interface IHasInner<out T>
    {
        T Inner { get; }
    }
}
