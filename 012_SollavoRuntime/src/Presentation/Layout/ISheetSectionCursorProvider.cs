namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// Hands out the cursor of each active record name.
    /// </summary>
    public interface ISheetSectionCursorProvider
    {
        SheetSectionCursor GetCursor(string activeRecordName);
    }
}
