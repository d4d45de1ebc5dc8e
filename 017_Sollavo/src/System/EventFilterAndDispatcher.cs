namespace System
{
    using System.Collections.Generic;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using System.Linq;

    /// <summary>
    /// Forwards values to each subscriber only when the value's id is among the ids that subscriber
    /// asked for; ids are reference counted across subscribers.
    /// </summary>
    public class EventFilterAndDispatcher<TValue,TId>
    {
        public EventFilterAndDispatcher( Func<TValue,TId> getId )
        {
            _getId = getId;
        }

        /// <summary>
        /// Derived implementations can override this to perform cleanup on the specific item id
        /// immediately before the monitored item is removed from the collection.
        /// </summary>
        protected virtual void CleanupObservation( TId id )
        {
            // Runs when the last subscription watching this id is disposed, so the id stops being
            // let through by OnNextEvent.
            _monitoredIds.Remove( id );
        }

        /// <summary>
        /// Derived implementations can override this to perform setup on the specific item id
        /// immediately after the monitored item is added to the collection.
        /// </summary>
        protected virtual void SetupObservation( TId id )
        {
        }

        /// <summary>
        /// The inner disposable runs the cleanup once, when this ref count and every handed-out
        /// dependent disposable are disposed.
        /// </summary>
        private RefCountDisposable GetCleanupDiposable( TId id )
        {
            return new RefCountDisposable(
                disposable:
                Disposable.Create(
                    () =>
                    {
                        CleanupObservation( id );
                    }
                )
            );
        }

        /// <summary>
        /// Starts observing for the requested list of monitored item ids.
        /// </summary>
        public IObservable<TValue> StartObserving( IEnumerable<TId> idValues )
        {
            return Observable.Create<TValue>(
                o =>
                {
                    // "Do" runs an action, but otherwise passes along the values provided.
                    // The act of enumerating "idValues" here, while setting up the return chain for the observation
                    // allows us to... attach the return chain
                    // and observe id values, in addition to...
                    // setup ref counting on what things are being monitored for what purpose...
                    HashSet<TId> idsForThisObservation = new HashSet<TId>();
                    // ToList enumerates idValues once at subscribe time, so later changes to that
                    // sequence are not watched.
                    var observablesToCleanup          =
                        idValues
                           .Do(
                               id =>
                               {
                                   idsForThisObservation.Add( id );
                               }
                           )
                           .Do(
                               id =>
                               {
                                   if (!_monitoredIds.ContainsKey( id ))
                                   {
                                       SetupObservation( id );
                                   }
                               }
                           )
                           .Select( id => _monitoredIds.GetOrAdd( id, () => GetCleanupDiposable( id ) ) )
                           .Select( rcd =>
                               {
                                   // A dependent disposable is taken before the primary is
                                   // disposed, so the count holds at one for this subscriber and
                                   // cleanup waits for it.
                                   var d = rcd.GetDisposable();
                                   rcd.Dispose();
                                   return d;
                               }
                           )
                           .ToList();

                    var observation =
                        _eventObservable
                           .Where( value => idsForThisObservation.Contains( _getId( value ) ) )
                           .Subscribe( o );
                    // Disposing the result first detaches the subscriber, then releases each id's
                    // hold, which may run the cleanup.
                    var cd = new CompositeDisposable( observation );
                    observablesToCleanup.ForEach( cd.Add );
                    return cd;
                }
            );
        }

        public void OnNextEvent( TValue value )
        {
            var id = _getId( value );
            // Values whose id no subscriber watches are dropped before reaching the subject.
            if (!_monitoredIds.ContainsKey( id ))
            {
                return;
            }

            _eventObservable.OnNext( value );
        }

        /// <summary>
        /// A snapshot copy, so callers can enumerate it while subscriptions change the dictionary.
        /// </summary>
        public IEnumerable<TId> MonitoredItemIds => _monitoredIds.Keys.ToList();

        private readonly Subject<TValue> _eventObservable = new Subject<TValue>();
        private readonly Func<TValue,TId> _getId;
        // Ref counting to same memory so we don't accidentally unsubscribe too early.
        private readonly IDictionary<TId,RefCountDisposable> _monitoredIds = new Dictionary<TId,RefCountDisposable>();
    }
}
