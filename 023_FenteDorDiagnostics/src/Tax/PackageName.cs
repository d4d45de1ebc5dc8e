/*
 * Read-only trio of long name, short name and id, which only code inside this assembly can
 * construct.
 */
namespace FenteDor.Diagnostics.Tax
{
	public class PackageName
	{
		private string _longName;
		private string _shortname;
		private string _id;

		internal PackageName( string longName, string shortName, string id )
		{
			_longName = longName;
			_shortname = shortName;
			_id = id;
		}

		public string LongName
		{
			get { return _longName; }
		}

		public string ShortName
		{
			get { return _shortname; }
		}

		public string Id
		{
			get { return _id; }
		}
	}
}
