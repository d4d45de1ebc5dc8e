namespace Sollavo.Runtime.Calculation.Values
{
    /// <summary>
    /// A GEN EVENT that a formset's calculation raises for the program to handle.
    /// </summary>
    public class GenEventData
    {
    }
}
