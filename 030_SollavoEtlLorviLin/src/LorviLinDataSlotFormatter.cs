namespace Sollavo.Etl.LorviLin
{
    /// <summary>
    /// Writes a slot in the form <see cref="LorviLinDataSlotParser"/> reads: segments separated by
    /// ':', a copy above 1 in brackets ("US:M:F[2]:E").
    /// </summary>
    public class LorviLinDataSlotFormatter : DataSlotFormatter
    {
        public LorviLinDataSlotFormatter()
            : base(":")
        {
        }
    }
}
