namespace Sollavo.Runtime.Calculation.ValueArray
{
    /// <summary>
    /// Where an array takes its values from when it shows another's.
    /// </summary>
    public interface IValueArrayIndirectReference
    {
    }
}
