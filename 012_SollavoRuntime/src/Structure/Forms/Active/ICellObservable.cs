namespace Sollavo.Runtime.Structure.Forms.Active
{
    using System;
    using System.Collections.Generic;

    using Core.UniformId;

    /// <summary>
    /// Observable whose set of watched ids can change after subscription.
    /// </summary>
    public interface ICellObservable<out TCell> : IObservable<TCell>
    {
        /// <summary>
        /// Could be cells, forms or what ever the underlying <see cref="IObservable{TCell}"/> provides
        /// </summary>
        /// <param name="ids">Local or glocal depending on observed scope. </param>
        void StartWatching(IEnumerable<IUniformId> ids);

        /// <summary>
        /// <see cref="StartWatching" />
        /// </summary>
        void StopWatching(IEnumerable<IUniformId> ids);

        /// <summary>
        /// Clears every id from the watched set.
        /// </summary>
        void StopWatchingAll();

        /// <summary>
        /// Ids being watched at present.
        /// </summary>
        IEnumerable<IUniformId> Watched { get; }
    }
}
