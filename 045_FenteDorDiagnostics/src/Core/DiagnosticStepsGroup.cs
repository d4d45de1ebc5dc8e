using System;
using System.Collections.Generic;

namespace FenteDor.Diagnostics.Core
{
    ///
    /// Represents a composition of diagnostic steps. Enables building a tree-like
    /// structure of diagnostic steps.
    /// 
    /// 
    /// Generic type. Defines diagnostics context.
    /// 
    internal class DiagnosticStepsGroup<T> : DiagnosticsStep<T>
    {
        #region Fields
        /// <summary>
        /// Children run in insertion order. A child may itself be a group, which is how the tree is
        /// built.
        /// </summary>
        private readonly List<IDiagnosticsStep> _group = new List<IDiagnosticsStep>();
        #endregion

        #region Constructors
        /// Initializes new instance of DiagnosticStepsGroup class.
        internal DiagnosticStepsGroup()
        { }

        ///
        /// Initializes new instance of DiagnosticStepsGroup class with
        /// a specified diagnostic context and a predicate that
        /// is evaluated before performing the diagnostics.
        /// 
        /// 
        /// Diagnostic context used to perform diagnostics.
        /// Cannot be null.
        /// 
        /// 
        /// Function that is executed before <see cref="DiagnosticsStep{T}.InternalPerform"/>
        /// and decides if the diagnostic should be executed.
        /// Cannot be null.
        /// 
        internal DiagnosticStepsGroup(T context, Predicate<T> predicate) : base(context, predicate)
        { }
        #endregion

        ///
        /// Adds a diagnostic step that should be performed during
        /// evaluation of this diagnostic group.
        /// 
        /// 
        /// Diagnostic step to be added. Cannot be null.
        /// 
        protected internal void Add(IDiagnosticsStep step)
        {
            // Callers must pass a non-null step. It is stored as given and performed later, in
            // order.
            _group.Add(step);
        }

        /// Performs diagnostics.
        protected internal override void InternalPerform()
        {
            // This only runs once the group's own predicate passed. Each child still applies its
            // own predicate, so a child can be skipped inside a running group.
            foreach (IDiagnosticsStep step in _group)
            {
                step.Perform();
            }
        }
    }
}
