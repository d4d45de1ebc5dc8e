using System;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// Reports the keys of items added to and deleted from a container.
    /// </summary>
    public interface IContainerObservableChanges<TKey>
    {
        IObservable<TKey> ItemsAdded { get; }

        IObservable<TKey> ItemsDeleted { get; }
    }
}
