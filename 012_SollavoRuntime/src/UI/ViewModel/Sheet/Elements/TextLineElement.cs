/*
 * Holds the chunks of one text line. It uses the same grow-on-read and trim-from-end pattern as
 * the lines in TextBlockElement.
 */
using System.Collections.ObjectModel;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.Elements
{
    public class TextLineElement : RectangleElement
    {
        public ObservableCollection<TextChunkElement> Chunks { get; private set; }

        public TextLineElement(SheetViewModel sheet)
            : base(sheet)
        {
            Chunks = new ObservableCollection<TextChunkElement>();
        }

        /// <summary>
        /// The argument is a chunk index despite its name. GetChunk(2) on an empty line adds three
        /// chunks and returns the third.
        /// </summary>
        public TextChunkElement GetChunk(int lineNum)
        {
            while (lineNum >= Chunks.Count)
            {
                Chunks.Add(new TextChunkElement(Sheet));
            }

            return Chunks[lineNum];
        }

        /// <summary>
        /// Keeps the first chunkNum chunks and removes the rest from the end.
        /// </summary>
        public void TrimChunks(int chunkNum)
        {
            while (Chunks.Count > chunkNum)
            {
                Chunks.RemoveAt(Chunks.Count - 1);
            }
        }
    }
}
