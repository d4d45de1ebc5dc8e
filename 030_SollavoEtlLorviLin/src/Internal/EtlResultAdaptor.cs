using System.Linq;
using System.Text;
using Sollavo.Etl.ComInterop;
using Sollavo.Etl.Taxes.Efiling.MeF.Configuration;
using Sollavo.Etl.LorviLin.Interop;

namespace Sollavo.Etl.LorviLin.Internal
{
	using System;

	/// <summary>This is an implementation for communications between .NET and unmanaged code.</summary>
	public class EtlResultAdaptor : IEtlEfileResult
	{
		/// <summary>The serialization result being adapted.</summary>
		private readonly ISerializationResult _result;

		/// <summary>The schema manifest entry used to produce the result.</summary>
		private readonly SchemaManifestEntry _schemaManifestEntry;

		/// <summary>Converts ETL errors into their interop form.</summary>
		private readonly LorviLinEtlErrorAdaptor _errorAdaptor = new LorviLinEtlErrorAdaptor();

		/// <summary>Initializes a new instance of the <see cref="EtlResultAdaptor"/> class.</summary>
		/// <param name="result">The result.</param>
		public EtlResultAdaptor(ISerializationResult result)
		{
			// Leaves the manifest entry null. SchemaVersion then comes from the report or is
			// "UNK", and SubmissionType is empty.
			this._result = result;
		}

		/// <summary>Initializes a new instance of the <see cref="EtlResultAdaptor"/> class.</summary>
		/// <param name="result">The result.</param>
		/// <param name="schemaManifestEntry">The schema manifest entry.</param>
		public EtlResultAdaptor(ISerializationResult result, SchemaManifestEntry schemaManifestEntry)
		{
			this._result = result;
			this._schemaManifestEntry = schemaManifestEntry;
		}

		/// <summary>This contains the version that the schema reports itself to be.</summary>
		public string SchemaVersion
		{
			get
			{
				// SchemaManifestEntry based version takes prescence.
				if (this._schemaManifestEntry != null && !string.IsNullOrEmpty(this._schemaManifestEntry.Version))
				{
					return this._schemaManifestEntry.Version;
				}

				// Names are matched exactly and case-sensitively, and the first match wins.
				var versionItem = this._result.Report.Items.FirstOrDefault(ri => ri.Name == "SchemaVersion");
				if (versionItem != null && versionItem.Value != null)
				{
					return versionItem.Value.ToString();
				}

				return "UNK";
			}
		}

		/// <summary>Gets ETL entry errors.</summary>
		/// <value>The ETL entry errors.</value>
		public ILorviLinEtlErrorCollection EntryErrors
		{
			// The errors are converted again on every read.
			get { return new ComLorviLinEtlErrorCollection(this._errorAdaptor.Convert(this._result.Errors)); }
		}

		/// <summary>This is used to communicate the version of the engine that was used to produce the e-File.
		/// It is in the three numeric piece format of major_version.minor_version.maintenance_version.  It is
		/// embeded in the return and is allowed to be communicated for informational purposes sake.</summary>
		public string EngineVersion
		{
			get { return EngineVersionInfo.Version; }
		}

		/// <summary>COM interoperable string list suitable for loading it into an ASP object.</summary>
		/// <value>The errors.</value>
		public IEtlErrorCollection Errors
		{
			get { return new ComEtlErrorCollection(this._result.Errors); }
		}

		/// <summary>This will contain the e-File that was produced by this operation. This is a superset of the raw data in that things
		/// like payment vouchers may be combined with the e-File produce.</summary>
		public string EfileData
		{
			// The result bytes are decoded as UTF-16 little-endian, so the writer must produce
			// that encoding.
			get { return Encoding.Unicode.GetString(this._result.Data); }
		}

		/// <summary>This will contain the decorated e-File that was produced by this operation. </summary>
		public string DecoratedEfileData
		{
			get { return Encoding.Unicode.GetString(this._result.DecoratedEfileData); }
		}

		/// <summary>Indicates that type of submission for this efile. Original, Amended, 1040X, 1040NR etc.</summary>
		public string SubmissionType
		{
			get
			{
				if (this._schemaManifestEntry != null)
				{
					// Comes only from the manifest entry and is never read from the serialization
					// report.
					return this._schemaManifestEntry.SubmissionType;
				}

				return string.Empty;
			}
		}

		/// <summary>Return timestamp value.</summary>
		/// <value>The return timestamp.</value>
		public string ReturnTimestamp
		{
			get
			{
				// The item name is spelled "ReturnTimeStamp" with a capital S. A missing item or a
				// null value gives an empty string.
				return this._result.Report.Items.FirstOrDefault(ri => ri.Name == "ReturnTimeStamp")?.Value?.ToString() ??
					string.Empty;
			}
		}
	}
}
