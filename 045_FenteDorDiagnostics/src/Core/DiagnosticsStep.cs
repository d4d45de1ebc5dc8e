using System;

namespace FenteDor.Diagnostics.Core
{
    ///
    /// Represents an abstract base class implementing Diagnostic step.
    /// Diagnostic step consists of template method and condition.
    /// Template method <see cref="InternalPerform"/> performs diagnostic and is
    /// implemented in subclasses. Condition <see cref="_predicate"/> defines if
    /// the method should be executed.
    /// 
    /// Generic type. Defines diagnostics context.
    internal abstract class DiagnosticsStep<T> : IDiagnosticsStep
    {
        #region Fields

        /// <summary>
        /// Null when no predicate was given, and Perform then always runs InternalPerform.
        /// </summary>
        private readonly Predicate<T> _predicate;
        /// <summary>
        /// Left at its default when built without a context, and the predicate then receives that
        /// default.
        /// </summary>
        protected T _context;

        #endregion

        #region Constructors
        ///
        /// Initializes new instance of <see cref="DiagnosticsStep"/> class without any predicate
        /// and without a diagnostic context
        /// 
        protected DiagnosticsStep()
        { }

        ///
        /// Initializes new instance of <see cref="DiagnosticsStep"/> class with a predicate specified
        /// 
        /// 
        /// Function that is executed before <see cref="InternalPerform"/>
        /// and decides if the diagnostic should be executed.
        /// Cannot be null.
        /// 
        protected DiagnosticsStep(Predicate<T> predicate)
        {
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }
            _predicate = predicate;
        }

        ///
        /// Initializes new instance of <see cref="DiagnosticsStep"/> class with a diagnostic context
        /// specified
        /// 
        /// 
        /// Diagnostic context used to perform diagnostics.
        /// Cannot be null.
        /// 
        protected DiagnosticsStep(T context)
        {
            // The cast to Object lets the null check compile for an unconstrained T. A boxed
            // non-nullable value type is never null, so it always passes.
            if ((Object)context == null)
            {
                throw new ArgumentNullException("context");
            }
            _context = context;
        }

        ///
        /// Initializes new instance of <see cref="DiagnosticsStep"/> class with a diagnostic context and a predicate
        /// specified
        /// 
        /// 
        /// Diagnostic context used to perform diagnostics.
        /// Cannot be null.
        /// 
        /// 
        /// Function that is executed before <see cref="InternalPerform"/>
        /// and decides if the diagnostic should be executed.
        /// Cannot be null.
        /// 
        protected DiagnosticsStep(T context, Predicate<T> predicate) : this(context)
        {
            // The chained constructor has already checked and stored the context, so only the
            // predicate is validated here.
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }
            _predicate = predicate;
        }
        #endregion

        ///
        /// Performs diagnostic action specified by the logic implemented in subclasses
        /// 
        protected internal abstract void InternalPerform();

        /// Performs diagnostic action specified by the logic implemented in subclasses
        void IDiagnosticsStep.Perform()
        {
            // The predicate sees the context captured at construction, because Perform takes no
            // argument. It is re-evaluated on every call.
            if (_predicate == null || _predicate(_context))
            {
                InternalPerform();
            }
        }
    }
}
