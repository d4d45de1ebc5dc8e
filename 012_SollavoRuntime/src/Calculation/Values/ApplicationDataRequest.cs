namespace Sollavo.Runtime.Calculation.Values
{
    /// <summary>
    /// A formset's calculation asks the program for an environment variable's value.
    /// </summary>
    public class ApplicationDataRequest
    {
    }
}
