namespace Sollavo.Runtime.Reference
{
  /// <summary>
  ///		Structural element objects can either be named by a unique ID, or be
  ///		referred-to indirectly by way of a reference to another structural element.
  ///		This interface is uses to query unknown structural element objects for
  ///		the indirect reference if there is one.  The primary implementation of
  ///		the interface is the SmReference object.
  /// </summary>
  public interface IHasIndirectReference
  {
    /// <summary>
    /// Null when the element is named by its own id.
    /// </summary>
    IReference IndirectReference { get; }
  }
}
