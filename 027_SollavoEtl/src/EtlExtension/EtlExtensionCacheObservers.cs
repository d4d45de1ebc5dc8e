/*
 * Keeps a list of observers and, when Notify runs, passes a composition container to each one in
 * the order they were attached.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;

namespace Sollavo.Etl.EtlExtension
{
    public abstract class EtlExtensionCacheObservers 
    {
        private List<EtlExtensionObserver> _observers = new List<EtlExtensionObserver>();

        /// <summary>
        /// Duplicates are allowed, so an observer attached twice is updated twice; attaching or
        /// detaching from inside Update changes the list during the foreach and throws.
        /// </summary>
        public void Attach(EtlExtensionObserver observer) => _observers.Add(observer);

        public void Detach(EtlExtensionObserver observer) => _observers.Remove(observer);

        public void Notify(CompositionContainer container)
        {
            foreach (var observer in _observers)
            {
                observer.Update(container);
            }
        }
    }
}
