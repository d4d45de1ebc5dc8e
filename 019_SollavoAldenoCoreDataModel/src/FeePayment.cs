/*
 * Stores one fee payment's text data with its Id and transmission id.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class FeePayment
	{
		public virtual int Id
		{
			get;
			set;
		}

		public virtual string Data
		{
			get;
			set;
		}

		public virtual int XmitId
		{
			get;
			set;
		}
	}
}
