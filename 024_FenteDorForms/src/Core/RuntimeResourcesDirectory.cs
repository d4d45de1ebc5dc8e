using System;
using System.IO;
using FenteDor.Core;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core
{
	/// <summary>
	/// Runtime resources directory. The system assumes we are always running on the server
	/// and adds the correct paths internally.
	/// </summary>
	public sealed class RuntimeResourcesDirectory : IRuntimeResources
	{
		static public string BaseDirectory = String.Empty;

		/// <summary>
		/// Precedence: an existing BaseDirectory, then the configured directory, then that
		/// directory under the application base, then the application base itself.
		/// </summary>
		private static string GetDirectory()
		{
			string runtimeDirectory = ConfigurationHelper.ReplaceTokens(Settings.Default.RuntimeDirectory);

			//# if we've explicitly set the directory, we should use that as the base directory
			if (!String.IsNullOrEmpty(BaseDirectory) && Directory.Exists(BaseDirectory))
			{
				runtimeDirectory = BaseDirectory;
			}

			//# Apponly also needs to work :-/
			if (!Directory.Exists(runtimeDirectory))
			{
				runtimeDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, runtimeDirectory);
			}

			// If the directory doesn't exist, then we are at the wrong place, reset to the base directory.
			if (!Directory.Exists(runtimeDirectory))
			{
				runtimeDirectory = AppDomain.CurrentDomain.BaseDirectory;
			}

			return runtimeDirectory;
		}

		private static string GetFullFileNameForItem(string item)
		{
			string runtimeDirectory = GetDirectory();

			// The exact path is tried with tokens replaced, but the slower search below compares
			// the file name against the raw item.
			var subV = ConfigurationHelper.ReplaceTokens(item);

			// Check if the item without any relative directory mods is ok.
			string fullFileName = Path.Combine(runtimeDirectory, subV);
			if (File.Exists(fullFileName))
				return fullFileName;

			// Ok try searching all directories "slllllooooowwwww"
			string[] names = Directory.GetFiles(runtimeDirectory, "*.*", SearchOption.AllDirectories);
			foreach (string currentName in names)
			{
				if (String.Compare(Path.GetFileName(currentName), item, StringComparison.OrdinalIgnoreCase) == 0)
					return currentName;
			}

			return String.Empty;
		}

		// Resource Implementations

		bool IRuntimeResources.ResourceExists(string key)
		{
			string path = GetFullFileNameForItem(key);
			if (String.IsNullOrEmpty(path))
				return false;

			return File.Exists(path);
		}

		Stream IRuntimeResources.GetResourceData(string key)
		{
			string path = GetFullFileNameForItem(key);
			if (String.IsNullOrEmpty(path))
				throw ConfigurationHelper.CreateException("Unable to find {0} in RuntimeDirectory.", key);

			// The caller owns the returned stream and must dispose of it.
			return new FileStream(path, FileMode.Open, FileAccess.Read);
		}
	}
}
