namespace Sollavo.Aldeno.Core.DataModel
{
	/// <summary>
	/// A single return inside a ReturnSet.
	/// </summary>
	public class TaxReturn
	{
		/// <summary>
		/// Pk for a return
		/// </summary>
		public virtual string Id
		{
			get;
			set;
		}

		/// <summary>
		/// Unique representation of the relationship for the return to the package
		/// </summary>
		public virtual string ReturnSetId
		{
			get;
			set;
		}
		
		/// <summary>
		/// Reference to the Tin
		/// </summary>
		public virtual string Tin
		{
			get;
			set;
		}

		/// <summary>
		/// Referenced to the agency ack for correlation purposes
		/// </summary>
		public virtual string AgencyId
		{
			get;
			set;
		}

		public virtual string Efin
		{
			get;
			set;
		}

		public virtual Client EroClient
		{
			get;
			set;
		}

		public virtual ReturnSet ReturnSet
		{
			get;
			set;
		}
	}
}
