using System;
using System.Collections.Generic;
using Sollavo.Etl.ComInterop;
using Sollavo.Etl.LorviLin.Interop;

namespace Sollavo.Etl.LorviLin.Internal
{
	/// <summary>This is an implementation for communications between .NET and unmanaged code.</summary>
	public class EtlEfileResult : IEtlEfileResult
	{
		private readonly string _schemaVersion;
		private readonly string _returnTimestamp;
		private readonly IEnumerable<IEtlError> _errors;
		/// <summary>
		/// One converter is shared by every read of EntryErrors.
		/// </summary>
		private readonly LorviLinEtlErrorAdaptor _adaptor = new LorviLinEtlErrorAdaptor();

		/// <summary>Constructor normal.</summary>
		/// <param name="efileData">The raw EFile data that is suitable for submission upon using GetData().</param>
		/// <param name="schemaVersion">The schema version that was used to produce the result.</param>
		/// <param name="returnTimeStamp">The timestamp of the return.</param>
		/// <param name="errors">Any ETL errors that occurred.</param>
		public EtlEfileResult(string efileData, string schemaVersion, string returnTimeStamp, params IEtlError[] errors)
		{
			this.EfileData = efileData;
			this._schemaVersion = schemaVersion;
			// The params array is stored as given. Passing no errors gives an empty array, not
			// null.
			this._errors = errors;
			// The error-only constructor sets this field, the data and the schema version to empty
			// strings.
			this._returnTimestamp = returnTimeStamp;
		}

		/// <summary>Construct a result object that has errors but no e-File data.</summary>
		/// <param name="errors">The errors that are present.</param>
		public EtlEfileResult(params IEtlError[] errors)
			: this(string.Empty, string.Empty, string.Empty, errors)
		{
		}

		/// <summary>This will contain the e-File that was produced by this operation. This is a superset of the
		/// raw data in that things like payment vouchers may be combined with the e-File produce.  If errors
		/// occurred this will be empty.</summary>
		public string EfileData { get; private set; }

		/// <summary>This will contain the decorated e-File that was produced by this operation. This is a superset of the
		/// raw data in that things like payment vouchers may be combined with the e-File produce.  If errors
		/// occurred this will be empty.</summary>
		public string DecoratedEfileData { get; private set; }

		/// <summary>Indicates that type of submission for this efile. Original, Amended, 1040X, 1040NR etc.</summary>
		public string SubmissionType { get; private set; }

		/// <summary>This contains the version that the schema reports itself to be.</summary>
		public string SchemaVersion
		{
			get { return this._schemaVersion; }
		}

		/// <summary>Gets ETL entry errors.</summary>
		/// <value>The ETL entry errors.</value>
		public ILorviLinEtlErrorCollection EntryErrors
		{
			// A new COM collection is built and the errors are converted again on every read.
			get { return new ComLorviLinEtlErrorCollection(this._adaptor.Convert(this._errors)); }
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
			// Each read wraps the same stored errors in a new COM collection.
			get { return new ComEtlErrorCollection(this._errors); }
		}

		/// <summary>Return timestamp value.</summary>
		/// <value>The return timestamp.</value>
		public string ReturnTimestamp
		{
			get { return this._returnTimestamp; }
		}
	}
}
