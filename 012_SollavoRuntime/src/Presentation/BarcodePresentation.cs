/*
 * Pairs a bound item's uniform id with a formatted barcode object; both are plain settable
 * properties.
 */
namespace Sollavo.Runtime.Presentation;

using Calculation.Values;
using Core;
using Core.UniformId;
using Core.Values;
using Sollavo.Core;
using Structure.Forms.Active;

public class BarcodePresentation
{
    public IUniformId BoundItem { get; set; }

    public Neodynamic.SDK.Barcode.BarcodeProfessional FormattedBarcode { get; set; }
}
