/*
 * Derives file names and folders for one year's legacy install. The database file is "ATX" + year
 * + ".mdb" (2019 gives ATX2019.mdb). The default install is ProgramFilesX86\ATX2019, with the
 * database in its Database subfolder. The validity checks pass only when the folder exists and
 * contains that year's file.
 */
extern alias Interactive;
using System;
using Sollavo.Runtime.Structure.Forms.Common;
using System.IO;
using Interactive::System.Linq;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx
{
	public class LegacyLocation
	{
		const string Product = "ATX";
		const string DatabaseFolder = "Database";
		const string DatabaseExt= ".mdb";

		private readonly int _year;
		public LegacyLocation(int year)
		{
			_year = year;
		}

		public string DatabaseName
		{
			get { return Product + _year + DatabaseExt; }
		}

		private static string DefaultRoot
		{
			get
			{
				var folder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
				// GetFolderPath returns an empty string when the special folder is not available,
				// so the plain ProgramFiles folder is used instead.
				if (folder.IsEmpty()) return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
				return folder;
			}
		}

		public DirectoryInfo DefaultInstall()
		{
			return new DirectoryInfo(Path.Combine(DefaultRoot, Product + _year));
		}

		public DirectoryInfo DefaultDatabase()
		{
			return new DirectoryInfo(Path.Combine(DefaultInstall().FullName, DatabaseFolder));
		}


		public DirectoryInfo GetDatabaseFolder(string install)
		{
			return new DirectoryInfo(Path.Combine(install, DatabaseFolder));
		}


		/// <summary>
		/// The location is an install folder, so the check looks inside its Database subfolder.
		/// </summary>
		public bool IsValidInstall(DirectoryInfo location)
		{
			return IsValidDatabase(new DirectoryInfo(Path.Combine(location.FullName, DatabaseFolder)));
		}

		public bool IsValidDatabase(DirectoryInfo location)
		{
			if (!location.Exists) return false;

			var dbName = Path.Combine(location.FullName, Product + _year + DatabaseExt);
			if (!new FileInfo(dbName).Exists) return false;

			return true;
		}

	}
}
