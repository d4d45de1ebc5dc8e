/*
 * A plain settable property bag describing a navigation destination: view location, form key, cell
 * id, sheet name and raw value.
 */
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Client
{
	public class NavigationTarget
	{
		public IUniformId ViewLocation { get; set; }

		public FormKey Form { get; set; }
		public IUniformId CellId { get; set; }
		public string SheetName { get; set; }
		public RawValue Value { get; set; }
	}
}
