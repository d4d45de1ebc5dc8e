/*
 * A CollectionBase whose insert, remove, set and validate hooks all pass the value to an abstract
 * CheckType, so a subclass fixes the element type in one place. DiagnosticStepsCollection admits
 * only DiagnosticsStep objects and adds a typed Add on top.
 */
using System;
using System.Collections;
using System.Globalization;

namespace FenteDor.Diagnostics.Core
{
	public abstract class TypedCollection : CollectionBase
	{
		#region Constructors & destructors...
		
		protected TypedCollection ()
		{
		}
		#endregion

		#region Protected...

		protected abstract void CheckType (object value);


		#endregion

		#region Inherited parts...

		protected override void OnInsert (int index, object value)
		{
			CheckType (value);
		}


		protected override void OnRemove (int index, object value)
		{
			CheckType (value);
		}

		protected override void OnSet (int index, object oldValue, object newValue)
		{
			CheckType (newValue);
		}

		/// <summary>
		/// CollectionBase calls OnValidate on its add, insert, remove and set paths, so a value is
		/// normally checked here as well as in the specific hook.
		/// </summary>
		protected override void OnValidate (object value)
		{
			CheckType (value);
		}

		#endregion

	}
	
	public class DiagnosticStepsCollection : TypedCollection
	{
		#region Constructors & destructors...
		
		public DiagnosticStepsCollection ()
		{
		}
		#endregion
		
		#region Protected...
		protected override void CheckType (object value)
		{
			// A null value fails the is test, so it is also refused with ArgumentException.
			if (!(value is DiagnosticsStep)) {
				string message = string.Format (CultureInfo.InvariantCulture, "value must be of {0} type.", typeof (DiagnosticsStep).ToString ());
				throw new ArgumentException (message);
			}
		}
		#endregion
		
		#region Inherited parts...
		
		#endregion

		#region Inherited parts...
		#region ICollectionBase Members

		#endregion
		#endregion
		
		#region Public...
		#endregion
		
		#region Publics to use internally...
		
		internal int Add (DiagnosticsStep value)
		{
			// Returns the index at which the step was placed.
			return List.Add (value);
		}
		#endregion
	}
}
