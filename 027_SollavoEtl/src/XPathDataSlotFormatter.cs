namespace Sollavo.Etl
{
    /// <summary>
    /// Writes a slot as an e-file path with a '/' after each segment ("Return/ReturnData/"), the
    /// form XPaths of the e-file are compared in.
    /// </summary>
    public class XPathDataSlotFormatter : DataSlotFormatter
    {
        public override string Format(DataSlot slot)
        {
            return base.Format(slot) + "/";
        }
    }
}
