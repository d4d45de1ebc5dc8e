/*
 * Gives each named section its own SheetSectionCursor: GetCursor looks the name up in a
 * DictionaryItemProvider that is given CreateCursor as its factory, and Create exposes the
 * provider only through its interface.
 */
using Sollavo.Core.Collections;

namespace Sollavo.Runtime.Presentation.Layout
{
    public class SheetSectionCursorProvider : ISheetSectionCursorProvider
    {
        readonly IItemProvider<string, SheetSectionCursor> _cursors;

        
        public SheetSectionCursorProvider()
        {
            _cursors = new DictionaryItemProvider<string, SheetSectionCursor>(CreateCursor);
        }

        public SheetSectionCursor GetCursor(string activeRecordName)
        {
            return _cursors.GetItem(activeRecordName, true);
        }

        /// <summary>
        /// The section name becomes the cursor's Id.
        /// </summary>
        static SheetSectionCursor CreateCursor(string sectionName)
        {
            return new SheetSectionCursor(sectionName);
        }

        public static ISheetSectionCursorProvider Create()
        {
            return new SheetSectionCursorProvider();
        }
    }
}
