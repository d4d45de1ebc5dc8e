/*
 * Identifies one formset backup by the live formset's Guid plus a name and a version, where -1
 * means unversioned; FromVersionedId turns a text key back into such an id.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Sollavo.Runtime.Structure.Forms.Client;

namespace Sollavo.Runtime.Backup.Forms.StoredFormset.Storage
{
    public class FormsetBackupId : FormsetId
    {
        #region Constructor

        public FormsetBackupId(FormsetId id, String name)
            : this(id, name, -1)
        {
        }

        public FormsetBackupId(FormsetId id, String name, Int32 version)
            : base(id.Id)
        {
            Version = version;
            Name = name;
        }

        #endregion

        #region Interface

        public Int32 Version { get; private set; }
        public String Name { get; private set; }

        /// <summary>
        /// Matches "Name=&lt;name&gt;.Id=&lt;32 hex digits&gt;" with an optional
        /// ".Version=&lt;integer&gt;" suffix; the name part is greedy, so it may itself contain
        /// dots.
        /// </summary>
        private static readonly Regex VersionedIdFormat =
            new Regex(@"^Name=(?<name>.*)\.Id=(?<id>[0-9a-fA-F]{32})(\.Version=(?<version>-?\d+))?$");

        /// <summary>
        /// The backup id a stored key names, or null for a key that is no versioned id.
        /// </summary>
        public static FormsetBackupId FromVersionedId(string key)
        {
            var match = VersionedIdFormat.Match(key ?? string.Empty);
            if (!match.Success) return null;
            // A missing version group gives -1, as the two-argument constructor does.
            var version = match.Groups["version"].Success ? int.Parse(match.Groups["version"].Value, CultureInfo.InvariantCulture) : -1;
            return new FormsetBackupId(new FormsetId(Guid.ParseExact(match.Groups["id"].Value, "N")), match.Groups["name"].Value, version);
        }

        #endregion
    }
}
