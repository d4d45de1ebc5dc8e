// Stand-in for the desktop program's active calculation engine (see ActiveFormsetFactory): tells
// its subscribers of value changes in the cells of an in-memory active formset they watch.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Structure.Forms.Active;

namespace ActiveFormsEngine
{
    /// <summary>
    /// Emits each watched cell once for each change of its value.
    /// </summary>
    internal class CellObservable : ICellObservable<IActiveCell>
    {
        private readonly IObservable<ActiveMatrixCell> _changes;
        private readonly Dictionary<string, IUniformId> _watched = new Dictionary<string, IUniformId>();

        internal CellObservable(IObservable<ActiveMatrixCell> changes)
        {
            _changes = changes;
        }

        public IDisposable Subscribe(IObserver<IActiveCell> observer)
        {
            return _changes.Where(cell => _watched.ContainsKey(cell.UniformId.ToCanonicalString())).Subscribe(observer);
        }

        public void StartWatching(IEnumerable<IUniformId> ids)
        {
            foreach (var id in ids)
                _watched[id.ToCanonicalString()] = id;
        }

        public void StopWatching(IEnumerable<IUniformId> ids)
        {
            foreach (var id in ids)
                _watched.Remove(id.ToCanonicalString());
        }

        public void StopWatchingAll()
        {
            _watched.Clear();
        }

        public IEnumerable<IUniformId> Watched => _watched.Values.ToList();
    }
}
