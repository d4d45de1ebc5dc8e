namespace Sollavo.Runtime.Structure.Forms.Active
{
    /// <summary>
    /// A name local to one sheet.
    /// </summary>
    public interface ISheetNamedReference : INamedReference
    {
    }
}
