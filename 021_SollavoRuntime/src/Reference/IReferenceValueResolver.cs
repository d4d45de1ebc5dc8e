using System.Collections.Generic;

namespace Sollavo.Runtime.Reference
{
  /// <summary>
  ///		Defines a type of object which is given reference objects,
  ///		and returns the values associated with those references.
  ///		In typical usage, the object implementing this type has
  ///		access to a Model object, and that model knows how to interpret references
  ///		appearing in the context of a specific XModel element, so as to locate the
  ///		referred-to XModel element.
  /// </summary>
  public interface IReferenceValueResolver<TValue>
  {
    /// <summary>
    /// The result is meaningful only when the method returns true.
    /// </summary>
    bool TryResolveToValue(IReference reference, out TValue result);
    /// <summary>
    /// Used for ranges and other multi-value references; a false return leaves result unset.
    /// </summary>
    bool TryResolveToEnumerable(IReference reference, out IEnumerable<TValue> result);
  }
}
