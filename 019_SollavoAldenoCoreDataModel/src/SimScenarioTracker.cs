/*
 * Tracks one scenario by Id, Tin, last name, return type and status, with every value except Id
 * stored as a plain string.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class SimScenarioTracker
	{
		public virtual int Id
		{
			get;
			set;
		}

		public virtual string Tin
		{
			get;
			set;
		}

		public virtual string LastName
		{
			get;
			set;
		}

		public virtual string ReturnType
		{
			get;
			set;
		}

		public virtual string Status
		{
			get;
			set;
		}
	}
}
