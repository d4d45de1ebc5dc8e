/*
 * Builds the exclusion and warning message factories for one return. It composes a .HLP file name
 * from the package and agency, locates the file under a configurable base folder, and loads it
 * into a DiagnosticMessagesFactory. The file name prefix depends on whether the package is
 * individual and whether the agency is federal.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using FenteDor.Diagnostics.Core;
using FenteDor.Taxes.Configuration;

namespace FenteDor.Diagnostics.Tax
{
	internal sealed class DiagnosticsMessagesFactoryBulder : IDiagnosticsMessagesFactoryBulder
	{
		private string ComposeExclusionsName (string packageName, string moduleName, bool useExtensions)
		{
			// Example: an individual package with agency id AB and useExtensions true gives
			// ABXCLUDX.HLP; with useExtensions false it gives ABXCLUDE.HLP.
			string fileName = GetMessageFileNamePrefix (packageName, moduleName) + "XCLUD" + (useExtensions ? "X" : "E") + ".HLP";
			return Path.Combine (DiagnosticsMessagesFactoryBulder.BasePath, fileName);
		}

		private string ComposeWarningsName (string packageName, string moduleName, bool useExtensions)
		{
			// The warnings name is the prefix followed by WARN.HLP, whatever useExtensions is.
			string fileName = GetMessageFileNamePrefix (packageName, moduleName) + "WARN"  + ".HLP";
			return Path.Combine (DiagnosticsMessagesFactoryBulder.BasePath, fileName);
		}
		
		private static string GetMessageFileNamePrefix (string packageName, string agencyId)
		{
			string prefix;
			// Individual packages use the agency id unchanged. Federal agencies use the package's
			// short name. Other agencies use the agency id upper-cased in the current culture,
			// followed by the package id.
			if (TaxUtilities.IsIndividualPackage (packageName))
				 prefix = agencyId;
			else if (TaxUtilities.IsFederalAgency (agencyId))
				prefix = PackageNamesMap.GetValue (packageName, true).ShortName;
			else
				prefix = agencyId.ToUpper (CultureInfo.CurrentCulture) + PackageNamesMap.GetValue (packageName, true).Id;
			
			return prefix;
		}

		private static string BasePath 
		{
			get
			{
				// A missing or empty setting falls back to the HELP folder under the application
				// base directory. A relative setting is resolved against that directory, and a
				// rooted one is used as is.
				string path = ConfigurationSettings.AppSettings["Exclusions Path"];
				if ( path == null || path.Length == 0)
					path = Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "HELP");	// define default path
				else if (!Path.IsPathRooted (path))
					path = Path.Combine (AppDomain.CurrentDomain.BaseDirectory, path);	// get full path
					
				return path;
			}
		}
			
		private static DiagnosticMessagesFactory InternalBuild (string filePath)
		{
			// File.OpenRead throws if the file cannot be opened.
			Stream resourceStreem = File.OpenRead (filePath);
			if (resourceStreem == null)
				throw new DiagnosticException (string.Format (CultureInfo.CurrentCulture, "Cannot find file {0}", filePath));
			
			using (resourceStreem)
			{
				// An empty file is refused with ArgumentException before any parsing.
				if (resourceStreem.Length == 0)
					throw new ArgumentException ("Messages stream is empty.");
				
				// The stream is disposed as soon as the factory constructor returns, so the
				// factory cannot read it afterwards.
				DiagnosticMessagesFactory factory = new DiagnosticMessagesFactory (resourceStreem);
				return factory;
			}
		}

		#region IDiagnosticsMessagesFactoryBulder Members

		public IDiagnosticMessagesFactory BuildExclusionsFactory (string packageName, string agencyId, bool useExtensions)
		{
			string fileName = ComposeExclusionsName (packageName, agencyId, useExtensions);
			return DiagnosticsMessagesFactoryBulder.InternalBuild (fileName);
		}

		public IDiagnosticMessagesFactory BuildWarningsFactory (string packageName, string agencyId, bool useExtensions)
		{
			string fileName = ComposeWarningsName (packageName, agencyId, useExtensions);
			return DiagnosticsMessagesFactoryBulder.InternalBuild (fileName);
		}

		#endregion
	}
}
