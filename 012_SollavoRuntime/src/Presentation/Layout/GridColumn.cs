/*
 * Settable record of one grid column: its start and end pixels, its column number and its label.
 */
namespace Sollavo.Runtime.Presentation.Layout
{
    public class GridColumn : IGridColumn
    {
        public int StartPixel { get; set; }

        public int EndPixel { get; set; }

        public int ColumnNumber { get; set; }

        public string Label { get; set; }
    }
}
