/*
 * A composite step that holds child steps in a DiagnosticStepsCollection and, when performed,
 * performs each child in the order it was added. The group's own predicate, checked by the base
 * Perform, decides whether any child runs at all. Each child then still checks its own predicate
 * against its own context.
 */
using System;

namespace FenteDor.Diagnostics.Core
{
	internal class DiagnosticStepsGroup : DiagnosticsStep
	{
		#region Declarations...

		private DiagnosticStepsCollection _group = new DiagnosticStepsCollection();
		#endregion
		
		#region Constructors & destructors...

		internal DiagnosticStepsGroup (): base ()
		{
		}

		internal DiagnosticStepsGroup (object context, Predicate predicate) : base (context, predicate)
		{
		}
		#endregion

		#region Gegerators...
		#endregion

		#region Setters...
		
		#endregion
		
		#region Overrides...
		
		protected internal override void InternalPerform ()
		{
			// Children are run through Perform, not InternalPerform, so each child's own predicate
			// still applies.
			foreach (DiagnosticsStep step in _group)
				step.Perform ();
		}
		
		#endregion
		
		#region Inherited parts...
		#region IGroup Members...
		#endregion

		#endregion
		
		#region Publics to use in derived classes...
		#endregion

		#region Publics to use internally...

		protected internal void Add (DiagnosticsStep step)
		{
			_group.Add (step);
		}

		/// <summary>
		/// A group is itself a DiagnosticsStep, so nested groups land in the same collection and
		/// run recursively.
		/// </summary>
		protected internal void Add (DiagnosticStepsGroup stepsGroup)
		{
			_group.Add (stepsGroup);
		}

		#endregion

		#region Internals & privates...

		#endregion
	}
}
