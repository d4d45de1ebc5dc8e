/*
 * A laid-out rectangle carrying one barcode to draw: its code, symbology, orientation, the sheet
 * and range it appears on, and its bound item.
 */
using Neodynamic.SDK.Barcode;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Presentation.Layout
{
	public class LayedOutBarcode : LayedOutRectangle
	{
		public string Code { get; set; }
		public bool DisplayCode { get; set; }
		public Symbology Format { get; set; }
		public double Orientation { get; set; }
		public string SheetName { get; set; }
		public IUniformId BoundItem { get; set; }
		public MatrixRange DisplayRange { get; set; }
		public bool AutoGrow { get; set; }
	}
}
