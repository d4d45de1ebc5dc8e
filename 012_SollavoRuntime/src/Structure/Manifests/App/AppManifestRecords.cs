/*
 * Defines the record type codes and the metadata keys used to read app manifest entries.
 * AppManifestRecords holds the codes matched against an entry's AppManifest.Type value.
 * AppManifestMetadata pairs each key name with a MetadataKey whose value is a persisted string.
 * Every key name starts with "AppManifest.", the same prefix CsvAppManifestRepository passes when
 * it reads manifest metadata from CSV. ManifestServer uses these keys to select a record by year
 * and type and to build a form master file name.
 */
using System;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Storage;
using Sollavo.Runtime.Structure.Generic.StoredItem;
using Sollavo.Runtime.Structure.Manifests.App.Storage.Csv;

namespace Sollavo.Runtime.Structure.Manifests.App
{
	public class AppManifestRecords
	{
		/// <summary>
		/// Codes compared by exact string equality with an entry's AppManifest.Type value;
		/// ManifestServer.FormMasterMetadataRepository looks up Forms.
		/// </summary>
		public const string Components = "COMFT";
		public const string Forms = "FRMFT";
	}
	public sealed class AppManifestMetadata
	{
		/// <summary>
		/// Each const name is exposed alongside its key, so it can be used where a constant is
		/// required; the key's Name must stay equal to the const.
		/// </summary>
		public const string YearName = "AppManifest.Year";
		public static readonly MetadataKey Year = new MetadataKey { Name = YearName, IntrinsicType = typeof(string), PersistValue = true };
		public const string ServerFileNameName = "AppManifest.ServerFileName";
		public static readonly MetadataKey ServerFileName = new MetadataKey { Name = ServerFileNameName, IntrinsicType = typeof(string), PersistValue = true };
		public const string ServerPathName = "AppManifest.ServerPath";
		public static readonly MetadataKey ServerPath = new MetadataKey { Name = ServerPathName, IntrinsicType = typeof(string), PersistValue = true };
		public const string ClientPathName = "AppManifest.ClientPath";
		public static readonly MetadataKey ClientPath = new MetadataKey { Name = ClientPathName, IntrinsicType = typeof(string), PersistValue = true };
		public const string VersionName = "AppManifest.Version";
		/// <summary>
		/// Stored as a string, yet ManifestServer reads it through AsInt32 to build a zero-padded
		/// file suffix.
		/// </summary>
		public static readonly MetadataKey Version = new MetadataKey { Name = VersionName, IntrinsicType = typeof(string), PersistValue = true };
		public const string TypeName = "AppManifest.Type";
		public static readonly MetadataKey Type = new MetadataKey { Name = TypeName, IntrinsicType = typeof(string), PersistValue = true };
		public const string CheckSumName = "AppManifest.CheckSum";
		public static readonly MetadataKey CheckSum = new MetadataKey { Name = CheckSumName, IntrinsicType = typeof(string), PersistValue = true };
		public const string FlagName = "AppManifest.Flag";
		public static readonly MetadataKey Flag = new MetadataKey { Name = FlagName, IntrinsicType = typeof(string), PersistValue = true };
		public const string SetName = "AppManifest.Set";
		public static readonly MetadataKey Set = new MetadataKey { Name = SetName, IntrinsicType = typeof(string), PersistValue = true };
		public const string GroupName = "AppManifest.Group";
		public static readonly MetadataKey Group = new MetadataKey { Name = GroupName, IntrinsicType = typeof(string), PersistValue = true };
	}
}
