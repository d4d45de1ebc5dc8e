namespace FenteDor.Diagnostics.Core
{
	/// <summary>
	/// Implementation of basic diagnostic objects.
	/// </summary>
	public abstract class DiagnosticRule
	{
    /// <summary>
    /// Perform refuses to run until a subclass has set this through the Actions property.
    /// </summary>
    private object _actions;

		protected object Actions
		{
			get { return _actions; }
			set { _actions = value; }
		}

		#region Public methods

		/// <summary>
		/// Performs the diagnostic.
		/// </summary>
		public void Perform()
		{
			// This check runs before InternalPerform, so subclasses can rely on Actions being
			// non-null.
			if( _actions == null )
			{
                throw new DiagnosticException( "Actions object is not set." );
			}

			InternalPerform();
		}

		#endregion

    #region Protected methods

		/// <summary>
		/// Actual <see cref="M:DiagnosticRule.Perform"/> implementation.
		/// </summary>
		protected abstract void InternalPerform();
    #endregion
  }
}
