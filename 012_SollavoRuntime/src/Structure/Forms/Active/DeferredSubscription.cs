/*
 * Forwards values from a swappable inner observable to this ref-counted subject's subscribers. It
 * holds an inner subscription only while connected, and it resubscribes when Inner is replaced.
 */
using System;
using System.Reactive;

namespace Sollavo.Runtime.Structure.Forms.Active {
	public class DeferredSubscription<T> : RefCountSubjectBase<T> {

		public DeferredSubscription( IObservable<T> inner = null ) {
			_inner = inner;
		}

		public IObservable<T> Inner {
			set {
				_inner = value;

				if ( !IsConnected )
					return;

				// Disposes the old inner subscription before subscribing to the new source, so at
				// most one is held. Setting Inner to null while connected leaves none.
				OnDisconnect();

				if ( _inner == null )
					return;

				_innerSubscription = _inner.Subscribe( OnNext, OnError, OnCompleted );
			}
		}

		protected override void OnConnect() {
			if ( _inner != null )
				_innerSubscription = _inner.Subscribe( OnNext, OnError, OnCompleted );
		}

		protected override void OnDisconnect() {
			if ( _innerSubscription == null )
				return;

			_innerSubscription.Dispose();
			_innerSubscription = null;
		}

		private IObservable<T> _inner;
		private IDisposable _innerSubscription;
	}
}
