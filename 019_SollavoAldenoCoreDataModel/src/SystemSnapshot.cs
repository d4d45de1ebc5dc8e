/*
 * Records one machine's system details for a client: free and total RAM and disk, CPU id and type,
 * OS, and IE and .NET version strings.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class SystemSnapshot
	{
		public virtual int Id
		{
			get;
			set;
		}

		public virtual Client Client
		{
			get;
			set;
		}

		public virtual string Sysinfo
		{
			get;
			set;
		}

		/// <summary>
		/// No unit is fixed here; used memory is RamTotal minus RamFree in whatever unit both
		/// share.
		/// </summary>
		public virtual int RamFree
		{
			get;
			set;
		}

		public virtual int RamTotal
		{
			get;
			set;
		}

		public virtual int HdFree
		{
			get;
			set;
		}

		public virtual int HdTotal
		{
			get;
			set;
		}

		public virtual string CpuId
		{
			get;
			set;
		}

		public virtual string CpuType
		{
			get;
			set;
		}

		public virtual string IeVersion
		{
			get;
			set;
		}

		public virtual string DotnetVersion
		{
			get;
			set;
		}

		public virtual string Os
		{
			get;
			set;
		}
	}
}
