namespace Sollavo.Core.Values.Proxy.Implementation.CalcValue
{
    /// <summary>
    /// Final type derived from OpenCalcValueProxy designed for the standard CalcValue
    /// type. It uses the standard CalcValueCreator type and then forwards everything
    /// else to the base class.
    /// </summary>
    public class CalcValueProxy : OpenCalcValueProxy<CalcValueProxy, CalcValueCreator>
    {
    }
}
