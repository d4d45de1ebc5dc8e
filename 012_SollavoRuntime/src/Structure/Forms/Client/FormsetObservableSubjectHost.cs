/*
 * Relays form lifecycle and runtime events to subscribers through Rx subjects. Producers call the
 * OnNext methods, consumers subscribe to the matching observable properties, and Dispose completes
 * all four streams. The subjects are hot and keep no history, so a subscriber sees only the values
 * pushed after it subscribes.
 */
using System;
using System.Reactive.Subjects;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.Structure.Forms.Client
{
    public class FormsetObservableSubjectHost : IDisposable
    {
        /// <summary>
        /// Each subject is both the sink that its OnNext method pushes into and the source that its
        /// property hands out, so one field links producer and consumer.
        /// </summary>
        private readonly Subject<IForm> _formLoaded = new Subject<IForm>();
        private readonly Subject<FormKey> _formRemoved = new Subject<FormKey>();
        private readonly Subject<FormMasterId> _formLoadFailed = new Subject<FormMasterId>();
        private readonly ISubject<GenEventData> _runtimeEvents;

        public FormsetObservableSubjectHost()
        {
            _runtimeEvents = new Subject<GenEventData>();
        }

        public void OnNextFormLoaded(IForm form)
        {
            _formLoaded.OnNext(form);
        }

        public void OnNextFormRemoved(FormKey key)
        {
            _formRemoved.OnNext(key);
        }

        public void OnNextFormLoadFailed(FormMasterId masterId)
        {
            _formLoadFailed.OnNext(masterId);
        }

        public void OnNextRuntimeEvent(GenEventData runtimeEvent)
        {
            _runtimeEvents.OnNext(runtimeEvent);
        }

        public IObservable<IForm> FormLoaded
        {
            get { return _formLoaded; }
        }

        public IObservable<FormKey> FormRemoved
        {
            get { return _formRemoved; }
        }

        public IObservable<FormMasterId> FormLoadFailed
        {
            get { return _formLoadFailed; }
        }

        public IObservable<GenEventData> RuntimeEvents
        {
            get { return _runtimeEvents; }
        }

        /// <summary>
        /// Completes the subjects rather than disposing them. Under Rx rules, any later OnNext call
        /// is ignored and a new subscriber receives only the completion.
        /// </summary>
        public void Dispose()
        {
            _formLoaded.OnCompleted();
            _formRemoved.OnCompleted();
            _formLoadFailed.OnCompleted();
            _runtimeEvents.OnCompleted();
        }
    }
}
