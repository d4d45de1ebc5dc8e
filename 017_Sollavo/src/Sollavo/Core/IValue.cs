namespace Sollavo.Core
{
    /// <summary>
    /// Represents an object that has value of the specified type.
    /// </summary>
    public interface IValue<T>
    {
        /// <summary>
        /// The value.
        /// </summary>
        T Value { get; set; }
    }
}
