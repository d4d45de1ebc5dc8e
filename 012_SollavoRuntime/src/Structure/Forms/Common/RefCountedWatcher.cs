/*
 * The base for watchers that hand out a new RefCountedObservable on every GetObservable call. Each
 * observable reports to the watcher when its first subscriber arrives and when its last one
 * leaves.
 */
using System;

namespace Sollavo.Runtime.Structure.Forms.Common {

	public abstract class RefCountedWatcher<T, TToWatch> {

		public virtual IObservable<T> GetObservable( TToWatch whatToWatch ) {
			return new RefCountedObservable<T, TToWatch>( this, whatToWatch );
		}

		public abstract void StartWatching( RefCountedObservable<T, TToWatch> observable );
		public abstract void StopWatching( RefCountedObservable<T, TToWatch> observable );

		public abstract void OnNext( T value );
	}
}
