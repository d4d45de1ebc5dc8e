/*
 * A mutable holder of optional entered and calculated values. Both start empty, so an untouched
 * delta reports neither value.
 */
using Sollavo.Core;
using Sollavo.Core.Values;

namespace Sollavo.Runtime.Structure.Forms.Data.Delta { 
	public class ValueSlotDelta : IValueSlotDelta {

		public ValueSlotDelta() {
			CalculatedValue = Optional< RawValue >.Empty; 
			EnteredValue = Optional< RawValue >.Empty;
		}

		public IOptional<RawValue> EnteredValue { get; set; }
		public IOptional<RawValue> CalculatedValue { get; set; }
	}
}
