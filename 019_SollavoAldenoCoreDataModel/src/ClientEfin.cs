/*
 * Groups the string settings attached to a client's EFIN, such as the transmit target and the
 * check print, RAL, regional, reporting and bill-to values. It has no logic and no Id of its own.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class ClientEfin
	{
		#region Data
		public virtual string Efin
		{
			get;
			set;
		}
		public virtual string XmitTo
		{
			get;
			set;
		}
		public virtual string LoTech
		{
			get;
			set;
		}
		public virtual string CheckPrint
		{
			get;
			set;
		}
		public virtual string Ral
		{
			get;
			set;
		}
		public virtual string Regional
		{
			get;
			set;
		}
		public virtual string Reporting
		{
			get;
			set;
		}
		public virtual string BillTo
		{
			get;
			set;
		}
		#endregion
	}
}
