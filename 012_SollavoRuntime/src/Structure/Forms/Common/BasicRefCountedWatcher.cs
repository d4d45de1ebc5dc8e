/*
 * Keeps the list of observables that currently have subscribers and pushes each value to all of
 * them. HasObservers tracks whether that list is non-empty, so OnNext returns at once when nothing
 * is attached.
 */
using System.Collections.Generic;

namespace Sollavo.Runtime.Structure.Forms.Common {

	public class BasicRefCountedWatcher<T, TToWatch> : RefCountedWatcher<T, TToWatch> {

		public override void StartWatching( RefCountedObservable<T, TToWatch> observable ) {
			_observables.Add( observable );
			HasObservers = _observables.Count > 0;
		}

		public override void StopWatching( RefCountedObservable<T, TToWatch> observable ) {
			// Remove drops the first equal entry, and RefCountedObservable equality is by
			// reference, so exactly this instance is removed.
			_observables.Remove( observable );
			HasObservers = _observables.Count > 0;
		}

		public override void OnNext( T value ) {
			if ( !HasObservers )
				return;

			foreach ( RefCountedObservable<T, TToWatch> observable in _observables )
				observable.OnNext( value );
		}

		public bool HasObservers { get; private set; }

		private readonly List<RefCountedObservable<T, TToWatch>> _observables = new List<RefCountedObservable<T, TToWatch>>();
	}
}
