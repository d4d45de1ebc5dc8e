namespace Sollavo.Runtime.Calculation.Values
{
    /// <summary>
    /// A cell of the calculation model.
    /// </summary>
    public interface ICellBase : IRuntimeElement
    {
    }
}
