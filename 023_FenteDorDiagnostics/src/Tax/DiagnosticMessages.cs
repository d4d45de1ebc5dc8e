/*
 * Singleton accessor for localized diagnostic texts stored in embedded resources named after this
 * class. A static instance owns one ResourceManager. The GetString overloads look up a key in a
 * given culture or the current one, and one of them also formats arguments. Each named property
 * fetches, on every read, the resource whose key is the string literal inside it.
 */
namespace FenteDor.Diagnostics.Tax
{
	/// <summary>
	/// Provides easy way to reference diagnostic messages defined in resources.
	/// </summary>
	public sealed class DiagnosticMessages
	{
		#region Constructors
		/// <summary>
		/// The base name is the class's full name and the assembly is this class's own, so the
		/// .resources data must be embedded under that name; the private constructor leaves
		/// _instance as the only object.
		/// </summary>
		private DiagnosticMessages()
		{
			_resMgr = new System.Resources.ResourceManager(
				typeof( DiagnosticMessages ).FullName,
				typeof( DiagnosticMessages ).Assembly );
		}
		#endregion

		#region Methods
		/// <summary>
		/// Culture-specific lookup; ResourceManager falls back through parent cultures to the
		/// neutral resources and returns null when the key is absent everywhere.
		/// </summary>
		public static string GetString( System.Globalization.CultureInfo ci, string name )
		{
			return _instance._resMgr.GetString( name, ci );
		}
		/// <summary>
		/// Uses the thread's CurrentCulture, not CurrentUICulture, to choose the resource culture.
		/// </summary>
		public static string GetString( string name )
		{
			return _instance._resMgr.GetString( name, System.Globalization.CultureInfo.CurrentCulture );
		}
		/// <summary>
		/// Formats only when arguments are supplied, so a message with literal braces comes back
		/// untouched without args. With args, the same culture drives number and date formatting,
		/// and a missing key makes string.Format throw ArgumentNullException.
		/// </summary>
		public static string GetString( System.Globalization.CultureInfo culture, string name, params object[] args )
		{
			string msg = _instance._resMgr.GetString( name, culture );
			if ( args != null && args.Length > 0 )
				return string.Format( culture, msg, args );
			return msg;
		}
		#endregion

		#region Properties section
		/// <summary>
		/// The lookup is decided by the literal string passed to GetString, not by the property
		/// name, so the two are kept in step by hand.
		/// </summary>
		public static string UnregisteredReturn
		{
			get
			{
				return GetString( "UnregisteredReturn" );
			}
		}
		public static string UnauthorizedReturn
		{
			get
			{
				return GetString( "UnauthorizedReturn" );
			}
		}
		public static string AcceptedReturn
		{
			get
			{
				return GetString( "AcceptedReturn" );
			}
		}
		public static string PendingReturn
		{
			get
			{
				return GetString( "PendingReturn" );
			}
		}
		public static string PaperReturn
		{
			get
			{
				return GetString( "PaperReturn" );
			}
		}
		public static string MailToIRS
		{
			get
			{
				return GetString( "MailToIRS" );
			}
		}
		public static string NoEFileErrors
		{
			get
			{
				return GetString( "NoEFileErrors" );
			}
		}
		public static string EFileErrorsDetected
		{
			get
			{
				return GetString( "EFileErrorsDetected" );
			}
		}
		public static string ReturnIsNotEFilable
		{
			get
			{
				return GetString( "ReturnIsNotEFilable" );
			}
		}
		public static string FederalEFileNotMade
		{
			get
			{
				return GetString( "FederalEFileNotMade" );
			}
		}
		public static string NoStateReturnsAvailable
		{
			get
			{
				return GetString( "NoStateReturnsAvailable" );
			}
		}
		public static string EFileOptionNotAvailable
		{
			get
			{
				return GetString( "EFileOptionNotAvailable" );
			}
		}
		public static string Accepted2350
		{
			get
			{
				return GetString( "Accepted2350" );
			}
		}
		public static string Accepted4868
		{
			get
			{
				return GetString( "Accepted4868" );
			}
		}
		public static string Pending2350
		{
			get
			{
				return GetString( "Pending2350" );
			}
		}
		public static string Pending4868
		{
			get
			{
				return GetString( "Pending4868" );
			}
		}
		public static string NoFillMessage
		{
			get
			{
				return GetString( "NoFillMessage" );
			}
		}
		public static string SSNDateOfBirthMissing
		{
			get
			{
				return GetString( "SSNDateOfBirthMissing" );
			}
		}
		public static string SSNDiagnosticsNotAvailable
		{
			get
			{
				return GetString( "SSNDiagnosticsNotAvailable" );
			}
		}
		public static string SSNNoConsistencyCheck
		{
			get
			{
				return GetString( "SSNNoConsistencyCheck" );
			}
		}
		public static string SSNStateMissing
		{
			get
			{
				return GetString( "SSNStateMissing" );
			}
		}
		public static string SSNWrongIssuanceYear
		{
			get
			{
				return GetString( "SSNWrongIssuanceYear" );
			}
		}
		public static string SSNNoIssuancePeriod
		{
			get
			{
				return GetString( "SSNNoIssuancePeriod" );
			}
		}
		public static string SSNYearMissing
		{
			get
			{
				return GetString( "SSNYearMissing" );
			}
		}
		public static string SSNAsPrimary
		{
			get
			{
				return GetString( "SSNAsPrimary" );
			}
		}
		public static string SSNAsSpouse
		{
			get
			{
				return GetString( "SSNAsSpouse" );
			}
		}
		public static string SSNAsDependent
		{
			get
			{
				return GetString( "SSNAsDependent" );
			}
		}
		public static string NoEFileForTestEFIN
		{
			get
			{
				return GetString( "NoEFileForTestEFIN" );
			}
		}
		#endregion

		#region Members
		/// <summary>
		/// Created at type initialization; every static member reaches the ResourceManager through
		/// it.
		/// </summary>
		static readonly DiagnosticMessages _instance = new DiagnosticMessages();
		System.Resources.ResourceManager _resMgr;
		#endregion
	}

} //! FenteDor.Diagnostics.Tax
