/*
 * Tracks held formsets by id, offering a count, a membership test, lookup and a close that returns
 * a result, plus a cancellable Closing stream and a Closed stream of ids.
 */
namespace Sollavo.Runtime.Structure.Forms.Client
{
    using System;
    using System.Collections.Generic;
    using Sollavo.Core.Model;

    public interface IFormsetManager
    {
        int Count { get; }

        bool Contains(FormsetId id);

        IFormsetFactory FormsetFactory { get; }

        IEnumerable<IFormset> Formsets { get; }

        IFormset GetFormset(FormsetId id);

        CloseResult Close(FormsetId id);

        IObservable<CancelEventArgs<IFormset>> Closing { get; }

        IObservable<FormsetId> Closed { get; }
    }
}
