using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
	/// <summary>
	/// Links an input filename to the batch it was loaded into, for a given product.
	/// </summary>
	public class MAFilenameToBatch
	{
		/// <summary>
		/// BatchId
		/// </summary>
		public virtual int BatchId
		{
			get;
			set;
		}

		/// <summary>
		/// Filename
		/// </summary>
		public virtual string Filename
		{
			get;
			set;
		}

		/// <summary>
		/// Product
		/// </summary>
		public virtual Product Product
		{
			get;
			set;
		}
	}
}
