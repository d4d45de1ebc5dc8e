/*
 * Named service entry with an Id, a Uri string and an IsActive flag.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class ServiceDescriptor
	{
		public virtual int Id
		{
			get;
			set;
		}

		public virtual string Name
		{
			get;
			set;
		}

		public virtual string Uri
		{
			get;
			set;
		}

		public virtual bool IsActive
		{
			get;
			set;
		}
	}
}
