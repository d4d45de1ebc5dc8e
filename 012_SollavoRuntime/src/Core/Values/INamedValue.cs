namespace Sollavo.Core.Values
{
    /// <summary>
    /// A value by name.
    /// </summary>
    public interface INamedValue<TValue> : IIdentifiable<string>
    {
        TValue Value { get; set; }
    }
}
