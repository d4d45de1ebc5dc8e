using Sollavo.Runtime.Reference;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Functions
{
  /// <summary>
  ///		Defines the minimal context required to evaluate a "node" of function calls,
  ///		or to be able to produce Local value for any calculative object.
  /// </summary>
  /// <typeparam name="TValue"></typeparam>
  public interface IRuntimeValueContext<TValue> : ICanResolveReferences<TValue>
    where TValue : class
  {
    /// <summary>
    /// The element the formula belongs to; references are interpreted relative to it.
    /// </summary>
    INavigableByUniformId FunctionContext { get; }
  }
}
