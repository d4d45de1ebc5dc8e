namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// The paper a print area is laid out on, numbered as the printer paper codes. The text
    /// stream stores it by name.
    /// </summary>
    public enum PaperSize
    {
        Letter = 1
    }
}
