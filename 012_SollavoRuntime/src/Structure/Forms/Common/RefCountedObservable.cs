/*
 * An observable for a single target, handed out by a RefCountedWatcher. The first subscription
 * creates a subject and registers with the watcher, and later subscriptions share that subject.
 * Disposing the last subscription clears the subject and unregisters. The watcher pushes values
 * through OnNext, which forwards them only while a subject exists. The count and the subject are
 * changed under _gate.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Subjects;

namespace Sollavo.Runtime.Structure.Forms.Common {
	public class RefCountedObservable<T, TToWatch> : IObservable<T>, IEquatable<RefCountedObservable<T, TToWatch>> {
		public RefCountedObservable( RefCountedWatcher<T, TToWatch> watcher, TToWatch whatToWatch ) {
			_watcher = watcher;
			_whatToWatch = whatToWatch;
		}

		public TToWatch WhatToWatch { get { return _whatToWatch; } }

		public IDisposable Subscribe( IObserver<T> observer ) {
			lock ( _gate ) {
				if ( _subject == null )
					Attach();
				_refCount++;
			}

			IDisposable subjectDisposer = _subject.Subscribe( observer );
			return Disposable.Create( () => OnDisposeSubscription( subjectDisposer ) );
		}

		private void OnDisposeSubscription( IDisposable subjectDisposer ) {
			subjectDisposer.Dispose();
			lock ( _gate ) {
				_refCount--;
				if ( _refCount == 0 )
					Detach();
			}
		}

		private void Attach() {
			_subject = new Subject<T>();
			_watcher.StartWatching( this );
		}

		private void Detach() {
			_subject = null;
			_watcher.StopWatching( this );
		}

		/// <summary>
		/// Identity equality means the watcher treats two observables for the same target as
		/// separate entries.
		/// </summary>
		public bool Equals( RefCountedObservable<T, TToWatch> other ) {
			return ReferenceEquals( this, other );
		}

		/// <summary>
		/// Values pushed while detached are dropped, because _subject is null then.
		/// </summary>
		public void OnNext( T value ) {
			// Copies the field to a local so a Detach that nulls it between the check and the call
			// cannot cause a null dereference.
			Subject<T> subject = _subject;
			if ( subject != null )
				subject.OnNext( value );
		}

		private readonly RefCountedWatcher<T, TToWatch> _watcher;

		private readonly TToWatch _whatToWatch;

		// Null if nobody is watching.
		private Subject<T> _subject;
		private int _refCount;

		private readonly object _gate = new object();
	}
}
