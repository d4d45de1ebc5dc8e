using System;
using System.Configuration;
using System.IO;
using FenteDor.Core.Properties;
using Serilog;

namespace FenteDor.Core
{
	/// <summary>
	/// Provides a default collection of built-in dispatch tokens.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Currently supported tokens are:
	/// <list type="bullet">
	/// <item>Date</item>
	/// <item>AppDrive</item>
	/// <item>AppRootPath</item>
	/// <item>BaseDirectory</item>
	/// </list>
	/// </para>
	/// </remarks>
	/// <example>
	/// ${builtin:date:yyyy-MM-dd_HH-mm-ss}
	/// ${builtin:Date:yyyy-MM-dd HH:mm:ss.fff}
	/// ${builtin:appdrive}
	/// ${builtin:AppDrive}
	/// ${builtin:basedirectory}
	/// ${builtin:BaseDirectory}
	/// ${builtin:approotpath}
	/// ${builtin:AppRootPath}
	/// </example>
	internal class BuiltinTokenValueProvider : ITokenValueProvider
	{
		/// <summary>
		/// Provide access to the Serilog logging.
		/// </summary>
		private static readonly ILogger _log = Log.ForContext<BuiltinTokenValueProvider>();

		/// <summary>
		/// Gets the root path for the application.
		/// </summary>
		/// <returns>Path to the root of the application.</returns>
		/// <remarks>The root path is defined as path to the first subdirectory specified in the AppRoot
		/// AppSetting.  It ignores that the root of the full directory structure may not be the application's
		/// root.</remarks>
		private static string GetAppRootPath()
		{
			string appRoot = ConfigurationManager.AppSettings["AppRoot"];

			if (string.IsNullOrEmpty(appRoot))
			{
				throw new TokenReplacementException(Resources.ConfigurationMissingAppRootSetting);
			}

			string seperator = Path.DirectorySeparatorChar.ToString();

			// The separator is added on both sides so that a setting of "App" matches only the
			// folder "\App\", not "\MyApp\" or "\Apps\".
			if (!appRoot.StartsWith(seperator, StringComparison.OrdinalIgnoreCase))
			{
				appRoot = seperator + appRoot;
			}

			if (!appRoot.EndsWith(seperator, StringComparison.OrdinalIgnoreCase))
			{
				appRoot = appRoot + seperator;
			}

			string baseDir = AppDomain.CurrentDomain.BaseDirectory;
			// For example, base "C:\Sites\App\bin\" with AppRoot "App" gives "C:\Sites\App\". If
			// the folder name repeats, the first occurrence wins.
			int index = baseDir.IndexOf(appRoot, StringComparison.OrdinalIgnoreCase);

			if (index < 0)
			{
				throw new TokenReplacementException("The AppRoot setting does not match any folder in the application base directory.");
			}

			return baseDir.Substring(0, index + appRoot.Length);
		}

		/// <summary>
		/// Resolves the token by performing the dispatch operation for the token name.
		/// </summary>
		/// <param name="token">The token dispatch and name.</param>
		/// <returns></returns>
		public object GetValue(IToken token)
		{
			if (token == null)
			{
				throw new ArgumentNullException("token");
			}

			// Dispatch ignores case, so "Date" and "date" resolve alike.
			switch (token.TokenName.ToLowerInvariant())
			{
				case "date":
					// Returns a DateTime rather than text so that the token's format string
					// applies, e.g. ":yyyy-MM-dd".
					return DateTime.Now;

				case "appdrive":
					return Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory);

				case "approotpath":
					return GetAppRootPath();

				case "basedirectory":
					return AppDomain.CurrentDomain.BaseDirectory;

				default:
					// Unknown names resolve to an empty string instead of throwing.
					_log.Verbose("Could not parse {Token}", token.TokenName);
					return string.Empty;
			}
		}

		/// <summary>
		/// Gets the name used to dispatch the call.
		/// </summary>
		/// <value>
		/// The name used to dispatch the call.
		/// </value>
		public string Name => "builtin";
	}
}
