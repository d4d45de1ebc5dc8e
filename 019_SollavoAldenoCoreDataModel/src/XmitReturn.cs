/*
 * Links an Xmit, by XmitId, to a return named by a string ReturnId.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class XmitReturn
	{
		public virtual int Id
		{
			get;
			set;
		}

		public virtual int XmitId
		{
			get;
			set;
		}

		public virtual string ReturnId
		{
			get;
			set;
		}
	}
}
