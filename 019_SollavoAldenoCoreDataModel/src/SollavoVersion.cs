/*
 * Describes one version entry tied to an Efile and an XmitId, with its description, type, package
 * type, schema version, name and file name.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class SollavoVersion
	{
		public virtual int Id
		{
			get;
			set;
		}

		public virtual string VersionDescription
		{
			get;
			set;
		}

		public virtual string VersionType
		{
			get;
			set;
		}

		public virtual string FileName
		{
			get;
			set;
		}

		public virtual string Name
		{
			get;
			set;
		}

		public virtual Efile Efile
		{
			get;
			set;
		}

		public virtual int XmitId
		{
			get;
			set;
		}

		public virtual string PackageType
		{
			get;
			set;
		}

		public virtual string SchemaVersion
		{
			get;
			set;
		}
	}
}
