/*
 * Presents an IValueSlotDelta as an IValueSlot. A missing optional reads as RawValue.Unset, and
 * each setter wraps the value in a present optional. Value prefers an entered value that is set,
 * then a calculated value that is set. Assigning Value writes only the entered value.
 */
using Sollavo.Core;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values;
using LibraryOptional = Sollavo.Core.Optional;

namespace Sollavo.Runtime.Structure.Forms.Data.Delta {
	public class ValueSlotDeltaAdapter : IValueSlot {

		public ValueSlotDeltaAdapter( IValueSlotDelta inner ) {
			_inner = inner;
		}

		public RawValue EnteredValue {
			get { return _inner.EnteredValue.HasValue ? _inner.EnteredValue.Value : RawValue.Unset; }
		}

		public RawValue CalculatedValue {
			get { return _inner.CalculatedValue.HasValue ? _inner.CalculatedValue.Value : RawValue.Unset; }
			set { _inner.CalculatedValue = LibraryOptional.Create( value ); }
		}

		public RawValue Value {
			get {
				if ( _inner.EnteredValue.HasValue ) {
					RawValue result = _inner.EnteredValue.Value;
					if ( result.IsSet )
						return result;
				}

				if ( _inner.CalculatedValue.HasValue ) {
					RawValue result = _inner.CalculatedValue.Value;
					if ( result.IsSet )
						return result;
				}

				// Returns Empty rather than Unset when neither stored value is present and set.
				return RawValue.Empty;
			}
			set { _inner.EnteredValue = LibraryOptional.Create( value ); }
		}

		private readonly IValueSlotDelta _inner;
	}
}
