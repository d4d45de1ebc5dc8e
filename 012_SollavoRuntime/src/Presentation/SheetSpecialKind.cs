namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// Kind bytes of special sheet-unique ids that are handed on as plain bytes.
    /// </summary>
    public static class SheetSpecialKind
    {
        public const byte Image = 4;
    }
}
