using System;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// Reports the keys of items added to and deleted from a container. Disposing it stops the
    /// reports.
    /// </summary>
    public interface IContainerObservableChanges<TKey> : IDisposable
    {
        IObservable<TKey> ItemsAdded { get; }

        IObservable<TKey> ItemsDeleted { get; }
    }
}
