/*
 * Shares one lazily created Rx Subject among all subscribers and ties a source connection to the
 * number of live subscriptions. The first Subscribe creates the subject and calls OnConnect.
 * Disposing the last subscription calls OnDisconnect and drops the subject, so a later Subscribe
 * builds a fresh subject and connects again. Derived classes push values through OnNext, OnError
 * and OnCompleted, which are silently dropped while no subject exists.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Subjects;

namespace Sollavo.Runtime.Structure.Forms.Active
{
    public abstract class RefCountSubjectBase<T> : ISubject<T>
    {
        private readonly object _gate = new object();
        /// <summary>
        /// Live subscription count; it goes from 0 to 1 on the first Subscribe and back to 0 when
        /// the last returned disposable runs.
        /// </summary>
        private int _refCount;
        private Subject<T> _subject;

        protected abstract void OnConnect();

        protected abstract void OnDisconnect();

        public bool IsConnected
        {
            get { return _refCount > 0; }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            lock (_gate)
            {
                if (null == _subject)
                {
                    _subject = new Subject<T>();
                    OnConnect();
                }

                _refCount++;
            }

            var subjectDisposer = _subject.Subscribe(observer);
            // Disposable.Create runs its action at most once, so disposing the same subscription
            // twice still lowers the count by only one.
            return Disposable.Create(() => OnDisposeSubscription(subjectDisposer));
        }

        private void OnDisposeSubscription(IDisposable subjectDisposer)
        {
            subjectDisposer.Dispose();

            lock (_gate)
            {
                _refCount--;

                if (0 == _refCount)
                {
                    OnDisconnect();
                    _subject = null;
                }
            }
        }

        public void OnNext(T value)
        {
            var subject = _subject;
            if (null != subject)
                subject.OnNext(value);
        }

        public void OnError(Exception error)
        {
            var subject = _subject;
            if (null != subject)
                subject.OnError(error);
        }

        public void OnCompleted()
        {
            var subject = _subject;
            if (null != subject)
                subject.OnCompleted();
        }
    }
}
