using System.Collections.Generic;

namespace Sollavo.Aldeno.Core.DataModel
{
	/// <summary>
	/// Set of returns sent together for one taxpayer.
	/// </summary>
	public class ReturnSet
	{
		/// <summary>
		/// Starts empty so callers can add returns without a null check. The setter can still
		/// replace it with null.
		/// </summary>
		private IList<TaxReturn> _taxReturns = new List<TaxReturn>();

		/// <summary>
		/// Pk for a return set
		/// </summary>
		public virtual string Id
		{
			get;
			set;
		}

		/// <summary>
		/// Foreign key to the client who is sending the EFSS
		/// </summary>
		public virtual Client Client
		{
			get;
			set;
		}

		/// <summary>
		/// Package Id for this set of returns
		/// </summary>
		public virtual string PackageId
		{
			get;
			set;
		}

		/// <summary>
		/// TIN related to the taxpayer for this set of returns
		/// </summary>
		public virtual string Tin
		{
			get;
			set;
		}

		public virtual IList<TaxReturn> TaxReturns
		{
			get
			{
				return _taxReturns;
			}

			set
			{
				_taxReturns = value;
			}
		}
	}
}
