namespace Sollavo.Core.Values
{
    /// <summary>
    /// Low level interface used for varaint types.
    /// Never use it in your code, use <see cref="Variant" /> type instead.
    /// </summary>
    /// <remarks>
    /// Not named <c>IVariant</c> to avoid collision with 
    /// COM error recording interface imported by default when
    /// both platform SDK and MFC are referenced by given code.
    /// </remarks>
    /// <typeparam name="TValue">
    /// The type of the held value.
    /// </typeparam>
    internal interface IVariantBase<out TValue>
    {
        /// <summary>
        /// The held value without any conversion.
        /// </summary>
        TValue RawValue { get; }
    }
}
