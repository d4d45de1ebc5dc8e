/*
 * Holds the lines of a text block as an observable list. Callers fill lines by index through
 * GetLine, which grows the list, then drop the leftovers with TrimLines.
 */
using System.Collections.ObjectModel;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.Elements
{
    public class TextBlockElement : RectangleElement
    {
        public TextBlockElement(SheetViewModel sheet) 
            : base(sheet)
        {
            Lines = new ObservableCollection<TextLineElement>();
        }

        public ObservableCollection<TextLineElement> Lines { get; private set; }

        /// <summary>
        /// Missing lines are created blank up to the index. For example, GetLine(3) on an empty
        /// block adds four lines and returns the last.
        /// </summary>
        public TextLineElement GetLine(int lineNum)
        {
            // Add more lines if needed
            while (lineNum >= Lines.Count)
            {
                Lines.Add(new TextLineElement(Sheet));
            }

            return Lines[lineNum];
        }

        /// <summary>
        /// Keeps the first lineNum lines and removes the rest from the end, one at a time. Each
        /// removal raises its own collection change.
        /// </summary>
        public void TrimLines(int lineNum)
        {
            while (Lines.Count > lineNum)
            {
                Lines.RemoveAt(Lines.Count - 1);
            }
        }
    }
}
