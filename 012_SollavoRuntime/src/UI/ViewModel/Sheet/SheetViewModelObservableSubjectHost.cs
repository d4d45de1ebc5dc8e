/*
 * Carries three event streams from the view model to the host UI process: validation errors,
 * commit confirmations and begin-edit confirmations. For each stream the view model calls an
 * OnNext method and the host subscribes to the matching IObservable property. Subjects do not
 * replay, so a subscriber sees only events sent after it subscribed. The argument classes have
 * settable flags, and because Subject delivers to subscribers synchronously, the sender can read a
 * flag changed by a subscriber once OnNext returns.
 */
using System;
using System.Reactive.Subjects;
using Sollavo.Core.Metadata;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    /// <summary>
    /// Host class for process IObservables that coordinate the ViewModel process
    /// and the Host process (WPF, Silverlight, etc).  The host process is the subscriber.
    /// </summary>
    public class SheetViewModelObservableSubjectHost:IDisposable
    {
        readonly Subject<RuntimeValueValidationErrorEventArgs> _cellValidationError = new Subject<RuntimeValueValidationErrorEventArgs>();
        readonly Subject<CommitEditConfirmationEventArgs> _commitEditConfirmation = new Subject<CommitEditConfirmationEventArgs>();
        readonly Subject<BeginEditConfirmationEventArgs> _beginEditConfirmation = new Subject<BeginEditConfirmationEventArgs>();

        /// <summary>
        /// Returns only after all current subscribers have run, so a change to IgnoreError is
        /// visible to the caller straight away.
        /// </summary>
        public void OnNextCellValidationError(RuntimeValueValidationErrorEventArgs eventArgs)
        {
            _cellValidationError.OnNext(eventArgs);
        }

        public IObservable<RuntimeValueValidationErrorEventArgs> CellValidationError
        {
            get { return _cellValidationError; }
        }

        public void OnNextCommitEditConfirmation(CommitEditConfirmationEventArgs eventArgs)
        {
            _commitEditConfirmation.OnNext(eventArgs);
        }

        public IObservable<CommitEditConfirmationEventArgs> CommitEditConfirmation
        {
            get { return _commitEditConfirmation; }
        }

        public void OnNextBeginEditConfirmation(BeginEditConfirmationEventArgs eventArgs)
        {
            _beginEditConfirmation.OnNext(eventArgs);
        }

        public IObservable<BeginEditConfirmationEventArgs> BeginEditConfirmation
        {
            get { return _beginEditConfirmation; }
        }

        /// <summary>
        /// Completes all three streams so subscribers get OnCompleted; OnNext calls made after this
        /// are ignored by the subjects.
        /// </summary>
        public void Dispose()
        {
            _cellValidationError.OnCompleted();
            _commitEditConfirmation.OnCompleted();
            _beginEditConfirmation.OnCompleted();
        }
    }

    public class RuntimeValueValidationErrorEventArgs
    {
        public RuntimeValueValidationErrorEventArgs(bool ignoreError, RuntimeValue value, RuntimeValue newValue)
        {
            IgnoreError = ignoreError;
            Value = value;
            NewValue = newValue;
        }

        /// <summary>
        /// Settable so a subscriber can decide whether the error is ignored.
        /// </summary>
        public bool IgnoreError { get; set; }

        public RuntimeValue Value { get; set; }

        public RuntimeValue NewValue { get; set; }
    }

    public class BeginEditConfirmationEventArgs
    {
        public BeginEditConfirmationEventArgs(bool allowEdit, CellPresentationLockState lockState, bool isOverridden)
        {
            IsEditAllowed = allowEdit;
            IsOverridden = isOverridden;
            LockState = lockState;
        }

        /// <summary>
        /// IsEditAllowed can be changed by a subscriber, while IsOverridden and LockState stay as
        /// given to the constructor.
        /// </summary>
        public bool IsEditAllowed { get; set; }
        public bool IsOverridden { get; private set; }
        public CellPresentationLockState LockState { get; private set; }
    }

    public class CommitEditConfirmationEventArgs
    {
        public CommitEditConfirmationEventArgs(bool commit, RuntimeValue value, RuntimeValue newValue)
        {
            Commit = commit;
            Value = value;
            NewValue = newValue;
        }

        /// <summary>
        /// Settable so a subscriber can accept or refuse the commit.
        /// </summary>
        public bool Commit { get; set; }

        public RuntimeValue Value { get; set; }

        public RuntimeValue NewValue { get; set; }
    }

}
