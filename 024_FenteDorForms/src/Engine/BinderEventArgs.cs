namespace FenteDor.Forms.Engine
{
    using System;

	/// <summary>
	/// Event argument class used to define a called method on the binder window.
	/// </summary>
	public class BinderEventArgs : EventArgs
	{
		private Binder _binder;
		
		public Binder Binder
		{
			get
			{
				return _binder;
			}
		}

		/// <summary>
		/// Used as a base class to define a specific 
		/// method to be called on the binder window from another window.
		/// </summary>
		/// <param name="binder"></param>
		public BinderEventArgs( Binder binder )
		{
			_binder  = binder;
		}
	}

    /// <summary>
    /// Event argument class informing the model about a module addition.
    /// </summary>
    public class ModuleAddedEventArgs : BinderEventArgs
    {
        private int _moduleId;

        /// <summary>
        /// Returns the moduleId of the newly added module
        /// </summary>
        public int ModuleId
        {
            get
            {
                return _moduleId;
            }
        }

        public ModuleAddedEventArgs( Binder binder, int moduleId )
            : base( binder )
        {
            _moduleId = moduleId;
        }
    }
}
