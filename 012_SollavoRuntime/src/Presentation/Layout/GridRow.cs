/*
 * Settable record of one grid row: its start and end pixels, its row number and its label.
 */
namespace Sollavo.Runtime.Presentation.Layout
{
    public class GridRow : IGridRow
    {
        public int StartPixel { get; set; }

        public int EndPixel { get; set; }

        public int RowNumber { get; set; }

        public string Label { get; set; }
    }
}
