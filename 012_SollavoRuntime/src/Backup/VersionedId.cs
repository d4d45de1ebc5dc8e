/*
 * Builds a string id from a name, an inner id and a version, and leaves the version out when it is
 * unset.
 */
using Sollavo.Core;
using Sollavo.Core.Values;

namespace Sollavo.Runtime.Backup
{
	public class VersionedId : IVersionedId
	{
		private const string UnsetVersion = "-1";

		/// <summary>
		/// Any negative version maps to the unset marker, so -5 and -1 both give an id without a
		/// version part.
		/// </summary>
		public VersionedId(Variant id, string name, int version)
			: this(id, name, version < 0 ? UnsetVersion : version.ToString())
		{
		}

		protected VersionedId(Variant id, string name, string version)
		{
			InnerId = id;
			Version = version;
			Name = name;
		}

		public string Name { get; private set; }
		public Variant InnerId { get; private set; }
		public string Version { get; private set; }

		public Variant Id
		{
			get
			{
				// Guids use the N format, 32 hex digits without hyphens; for name Doc and version
				// 3 the id reads Name=Doc.Id=<id>.Version=3.
				var idValue = InnerId.IsGuid ? InnerId.AsGuid.ToString("N") : InnerId.AsString;
				return Version == UnsetVersion
				       ? "Name={0}.Id={1}".FormatWith(Name, idValue)
				       : "Name={0}.Id={1}.Version={2}".FormatWith(Name, idValue, Version);
			}
		}
	}
}
