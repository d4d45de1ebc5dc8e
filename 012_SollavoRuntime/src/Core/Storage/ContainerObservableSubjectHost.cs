/*
 * Forwards one container's child-added and child-deleted notifications through its own subjects.
 * Callers subscribe to these subjects, and one Dispose detaches both from the container at once.
 */
using System;
using System.Reactive.Subjects;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// Relays the children added to and deleted from one container until it is disposed.
    /// </summary>
    public class ContainerObservableSubjectHost : IContainerObservableChanges<ContainerKey>
    {
        private readonly Subject<ContainerKey> _itemsAdded = new Subject<ContainerKey>();
        private readonly Subject<ContainerKey> _itemsDeleted = new Subject<ContainerKey>();
        private readonly IDisposable _addedSubscription;
        private readonly IDisposable _deletedSubscription;

        public ContainerObservableSubjectHost(IContainer container)
        {
            // The cast needs the concrete Container, whose ChildAdded and ChildDeleted are
            // subscribed to. Any other IContainer throws InvalidCastException here.
            var source = (Container)container;
            _addedSubscription = source.ChildAdded.Subscribe(_itemsAdded);
            _deletedSubscription = source.ChildDeleted.Subscribe(_itemsDeleted);
        }

        public IObservable<ContainerKey> ItemsAdded
        {
            get { return _itemsAdded; }
        }

        public IObservable<ContainerKey> ItemsDeleted
        {
            get { return _itemsDeleted; }
        }

        public void Dispose()
        {
            // The container's sources are detached before the subjects complete, so subscribers
            // receive OnCompleted and no further keys.
            _addedSubscription.Dispose();
            _deletedSubscription.Dispose();
            _itemsAdded.OnCompleted();
            _itemsDeleted.OnCompleted();
        }
    }
}
