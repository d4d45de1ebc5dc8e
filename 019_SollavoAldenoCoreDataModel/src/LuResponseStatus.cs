/*
 * Lookup row keyed by agency and sub type, giving a status text, a position, a bank ack type and
 * an agency ack value.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class LuResponseStatus
	{
		public virtual LuResponseStatusId Id
		{
			get;
			set;
		}
		
		public virtual string Status
		{
			get;
			set;
		}

		public virtual int Pos
		{
			get;
			set;
		}
		
		public virtual string BankAckType
		{
			get;
			set;
		}

		public virtual string AgencyAckValue
		{
			get;
			set;
		}
	}
}
