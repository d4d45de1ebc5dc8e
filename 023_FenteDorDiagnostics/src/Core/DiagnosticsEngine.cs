/*
 * Runs one diagnostic pass. The steps builder turns a context into an ordered step collection, and
 * Diagnose performs those steps in collection order. A new collection is built on every call, so
 * steps are never reused between passes.
 */
using System;

namespace FenteDor.Diagnostics.Core
{
	
	internal class DiagnosticsEngine
	{
		#region Declarations...
		
		private IDiagnosticsStepsBuilder _diagnosticsStepsBuilder;
		
		#endregion
		
		#region Constructors & destructors...

		internal DiagnosticsEngine (IDiagnosticsStepsBuilder stepsBuilder)
		{
			if (stepsBuilder == null)
				throw new ArgumentNullException ("diagnosticsStepsFactory");
			
			_diagnosticsStepsBuilder = stepsBuilder;
		}


		#endregion

		#region Gegerators...
		
		#endregion

		#region Setters...

		#endregion
		
		#region Overrides...		
		
		#region ISupportInitializeNotification Members...
		#endregion
		
		#endregion

		#region Public...
		
		/// <summary>
		/// A null context is refused before the builder sees it. Results exist only in whatever the
		/// steps write into the context.
		/// </summary>
		public void Diagnose (object context)
		{
			if (context == null)
				throw new ArgumentNullException ("context");

			DiagnosticStepsCollection steps = _diagnosticsStepsBuilder.BuildDiagnosticSteps (context);

			foreach (DiagnosticsStep step in steps)
				step.Perform ();
		}

		#endregion
		
		#region Internals & privates...
		#endregion

	}
}
