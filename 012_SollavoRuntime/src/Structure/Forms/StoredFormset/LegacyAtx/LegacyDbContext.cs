/*
 * Holds the root folder, year, local copy folder and access mode for a legacy database, plus the
 * PrimaryKeyInfo key description type. A Reset flag is raised whenever the root folder changes.
 */
using System.IO;
using Sollavo.Core.Metadata;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx
{
	public class PrimaryKeyInfo
	{
		public MetadataKey PrimaryKey;

		public bool IsString;
		public bool IsHash;

		public PrimaryKeyInfo(MetadataKey key, bool isString, bool isHash)
		{
			this.PrimaryKey = key;

			this.IsString = isString;
			this.IsHash = isHash;
		}
	}

	public class LegacyDbContext
	{
		private DirectoryInfo _root;
		public DirectoryInfo CopyLocalRoot;

		public int Year;

		public bool Reset;
		public LegacyDbAccessMode AccessMode;

		public LegacyDbContext(DirectoryInfo root, int year, DirectoryInfo copyLocalRoot)
		{
			Root = root;
			Year = year;
			CopyLocalRoot = copyLocalRoot;

			Reset = true;
			AccessMode = LegacyDbAccessMode.ReadOnly;
		}

		public DirectoryInfo Root
		{
			get
			{
				return _root;
			}

			set
			{
				// Folders are compared by FullName, so assigning the same path again leaves Reset
				// unchanged. A null old or new value always counts as a change.
				if (this._root == null || value == null || this._root.FullName != value.FullName)
				{
					_root = value;
					this.Reset = true;
				}
			}
		}
	}
}
