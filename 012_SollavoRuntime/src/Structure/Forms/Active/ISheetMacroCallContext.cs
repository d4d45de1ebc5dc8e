namespace Sollavo.Runtime.Structure.Forms.Active
{
    /// <summary>
    /// What a macro call on a sheet works on (SheetMacroCallContext); nothing reads it through
    /// this contract yet.
    /// </summary>
    public interface ISheetMacroCallContext
    {
    }
}
