namespace Sollavo.Runtime.Reference
{
  /// <summary>
  ///		Factors out functionality to resolve references into an interface.
  /// </summary>
  /// <typeparam name="TValue"></typeparam>
  public interface ICanResolveReferences<TValue>
    where TValue : class
  {
    /// <summary>
    /// The resolver used to turn references into values.
    /// </summary>
    IReferenceValueResolver<TValue> ReferenceResolver { get; }
  }
}
