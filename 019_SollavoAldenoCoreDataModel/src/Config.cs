namespace Sollavo.Aldeno.Core.DataModel
{
	/// <summary>
	/// Configuration setting stored as a string Param and Value pair. Callers parse Value
	/// themselves.
	/// </summary>
	public class Config
	{
		#region Properties

		/// <summary>
		/// Param
		/// </summary>
		public virtual string Param
		{
			get;
			set;
		}

		/// <summary>
		/// Value
		/// </summary>
		public virtual string Value
		{
			get;
			set;
		}

		/// <summary>
		/// Description
		/// </summary>
		public virtual string Description
		{
			get;
			set;
		}

		#endregion
	}
}
