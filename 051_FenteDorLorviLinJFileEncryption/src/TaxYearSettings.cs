using System.Collections.Generic;
using FenteDor.Core.DelphiInterop;

namespace FenteDor.LorviLin.JFileEncryption
{
    /// <summary>
    /// Specific settings for a single tax year.
    /// </summary>
    /// <remarks>
    /// Instances of this class hold information that is specific to a single tax year. A static instance of
    /// this class exists for each supported year, along with a default instance and one for the current year.
    /// <para/>
    /// Static instances for each year are used to retain specific values for all of these years, so that
    /// year-specific values can be decoded from older files that may have encoded the values with special processing,
    /// based on the year.
    /// <para/>
    /// Also contains static default values shared by all tax years where applicable.
    /// <para/>
    /// The only data that is taken from these instances, on a per-version basis, is the <see cref="PassphraseFormat"/>.
    /// This provides a method by which existing (and future) file versions can be supported based on the year.
    /// </remarks>
    public sealed class TaxYearSettings : StaticFieldLookup<int, TaxYearSettings>
    {
        #region ctor
        /// <summary>
        /// Constructor only to be used from within the class.
        /// </summary>
        /// <param name="year">Taxyear</param>
        /// <param name="loadableModuleExtentionSize">Size of the loadable module extention</param>
        /// <param name="loadableModuleNameSize">Size of the loadable module name</param>
        /// <param name="maxLoadableModuleCount">Max loadable module count</param>
        /// <param name="passphraseLength">Length of the pass phrase</param>
        /// <param name="passphraseFormat">Format used to build the pass phrase</param>
        /// <param name="sessionKeySegment">Size of the session key segment</param>
        /// <param name="serializationVersion">Serialization version</param>
        /// <param name="preheaderSignature">The pre-header signature</param>
        /// <param name="scrambleOffset">Scramble offset value used in pass phrase creation</param>
        private TaxYearSettings(int year,
            int loadableModuleExtentionSize,
            int loadableModuleNameSize,
            int maxLoadableModuleCount,
            int passphraseLength,
            string passphraseFormat,
            int sessionKeySegment,
            int serializationVersion,
            byte[] preheaderSignature,
            byte scrambleOffset)
        {
            _year = year;
            _loadableModuleExtentionSize = loadableModuleExtentionSize;
            _loadableModuleNameSize = loadableModuleNameSize;
            _maxLoadableModuleCount = maxLoadableModuleCount;
            _passphraseLength = passphraseLength;
            _passphraseFormat = passphraseFormat;
            _sessionKeySegment = sessionKeySegment;
            _serializationVersion = serializationVersion;
            _preheaderSignature = preheaderSignature;
            _scrambleOffset = scrambleOffset;
        }
        #endregion ctor

        protected override Dictionary<int, TaxYearSettings> GetLookupDictionary()
        {
            return _lookup;
        }

        protected override int GetLookupKey(TaxYearSettings item)
        {
            return item.Year;          
        }

        protected override TaxYearSettings GetDefaultValue()
        {
            return Default;
        }

        /// <summary>
        /// Retrieves TaxYearSettings for the specified year.
        /// </summary>
        /// <param name="year">Year for which to return the settings</param>
        /// <returns>TaxYearSettings instance, or the default settings if there's no settings for the year</returns>
        public static TaxYearSettings GetSettings(int year)
        {
            if (_lookupPopulated == false)
            {
                Default.PopulateLookupDictionary();
                _lookupPopulated = true;
            }
            return Default.GetItem(year);
        }

        #region Members and accessors

        /// <summary>
        /// Tax year for which this instance contains data.
        /// </summary>
        public int Year
        {
            get { return _year; }
        }

        /// <summary>
        /// Gets the value representing this year's position in the decade.
        /// </summary>
        /// <example>For the 2007 tax year, the result would be 7.</example>
        public int YearInDecade
        {
            get
            {
                // Example: 2016 gives 6 and 2010 gives 0. The C# remainder keeps the dividend's
                // sign, so years before 2000 give negative values.
                return (_year - 2000) % 10;
            }
        }

        /// <summary>
        /// Gets the literal file extension representing the decade and version type. This is for loadable modules only.
        /// </summary>
        public string ModuleExtension
        {
            // Example: 2007 gives "07A"; 2010 and 2000 both give "00A".
            get { return YearInDecade.ToString("00") + "A"; }
        }

        /// <summary>
        /// Size of the loadable module file extension field, in bytes.
        /// </summary>
        public int LoadableModuleExtentionSize
        {
            get { return _loadableModuleExtentionSize; }
        }

        /// <summary>
        /// Size of the loadable module file name field, in bytes.
        /// </summary>
        public int LoadableModuleNameSize
        {
            get { return _loadableModuleNameSize; }
        }

        /// <summary>
        /// The maximum number of loadable modules allowed in an Archive or Backup file for this tax year.
        /// </summary>
        public int MaxLoadableModuleCount
        {
            get { return _maxLoadableModuleCount; }
        }

        /// <summary>
        /// Size of the session key segment.
        /// </summary>
        public int SessionKeySegment
        {
            get { return _sessionKeySegment; }
        }
        
        /// <summary>
        /// Format string for creating the passphrase used to define the default encryption key for Lorvilin data.
        /// </summary>
        /// <remarks>
        /// The format string is applied to three parameters, in the following order:
        /// <list type="number">
        ///     <item>
        ///         <term>TIN</term>
        ///         <description>TIN of the client receiving the Lorvilin data.</description>
        ///     </item>
        ///     <item>
        ///         <term>Package</term>
        ///         <description>Lorvilin package that the data is for.</description>
        ///     </item>
        ///     <item>
        ///         <term>Year</term>
        ///         <description>Tax year to which the data that is being encrypted applies.</description>
        ///     </item>
        /// </list>
        /// <para/>
        /// This value is abstracted here as the format of the passphrase has changed as many times as the file
        /// extension format, thereby requiring support for the past legacy formats.
        /// </remarks>
        public string PassphraseFormat
        {
            get { return _passphraseFormat; }
        }

        /// <summary>
        /// Length of the passphrase, in bytes.
        /// </summary>
        public int PassphraseLength
        {
            // KeyData.GetPassphrase reads this along with PassphraseFormat. The built phrase is
            // padded with 'X' or cut to this length, and the result has twice as many hex
            // characters.
            get { return _passphraseLength; }
        }

        /// <summary>
        /// Gets the serialization version that should be written to the file.
        /// </summary>
        public int SerializationVersion
        {
            get { return _serializationVersion; }
        }

        /// <summary>
        /// Gets the signature allowing position in file to be located after the pre-header
        /// </summary>
        public byte[] PreheaderSignature
        {
            get { return _preheaderSignature; }
        }

        public int PreheaderSignatureSize
        {
            get { return _preheaderSignature.Length; }
        }

        /// <summary>
        /// The value used to scramble the key during key generation.
        /// </summary>
        public byte ScrambleOffset
        {
            get { return _scrambleOffset; }
            // Setting this changes the shared static instance for every caller of that year.
            set { _scrambleOffset = value; }
        }

        #endregion Members and accessors

        #region Privates
        private static bool _lookupPopulated;
        private static Dictionary<int, TaxYearSettings> _lookup = new Dictionary<int, TaxYearSettings>();
        private int _year = 0;
        private int _loadableModuleExtentionSize = 0;
        private int _loadableModuleNameSize = 0;
        private int _maxLoadableModuleCount = 0;
        private string _passphraseFormat = string.Empty;
        private int _sessionKeySegment = 0;
        private int _passphraseLength = 0;
        private int _serializationVersion = 0;
        private byte[] _preheaderSignature = {};
        private byte _scrambleOffset = 0;
        #endregion Privates

        #region Tax years
        /// <summary>
        /// Year 0, empty format and length 0; returned for any year without an entry.
        /// </summary>
        public static TaxYearSettings Default = new TaxYearSettings(0, 0, 0, 0, 0, string.Empty, 0, 0, new byte[0], 0);

        public static TaxYearSettings TaxYear2005 = new TaxYearSettings(2005, 3, 2, 10, 16, string.Empty, 0, 1, new byte[0], 0);

        /// <summary>
        /// Arguments in order: year, extension size, name size, max module count, passphrase
        /// length, format, session key segment, serialization version, preheader signature,
        /// scramble offset. Example: "{0}&amp;{1}&amp;{2}" with "123456789", "US" and 2006 gives
        /// "123456789&amp;US&amp;2006" before it is cut to 16.
        /// </summary>
        public static TaxYearSettings TaxYear2006 = new TaxYearSettings(2006, 3, 2, 51, 16, "{0}&{1}&{2}", 3, 1,
            new byte[] { 85, 84, 83, 45, 52, 68, 48, 56 }, 93);

        public static TaxYearSettings TaxYear2007 = new TaxYearSettings(2007, 3, 2, 51, 16, "{0}@{1}@{2}", 2, 1,
            new byte[] { 85, 84, 83, 45, 52, 68, 48, 56 }, 93);

        public static TaxYearSettings TaxYear2008 = new TaxYearSettings(2008, 3, 2, 51, 16, "{0}${1}${2}", 4, 1,
            new byte[] { 85, 84, 83, 45, 52, 68, 48, 56 }, 93);

        public static TaxYearSettings TaxYear2009 = new TaxYearSettings(2009, 3, 2, 51, 16, "{0}#{1}#{2}", 3, 1,
            new byte[] { 85, 84, 83, 45, 52, 68, 48, 56 }, 93);

        public static TaxYearSettings TaxYear2010 = new TaxYearSettings(2010, 3, 2, 51, 16, "{0}*{1}*{2}", 4, 1,
            new byte[] { 85, 84, 83, 45, 52, 68, 48, 56 }, 93);

        /// <summary>
        /// From 2011 the maximum module count is 52 instead of 51.
        /// </summary>
        public static TaxYearSettings TaxYear2011 = new TaxYearSettings(2011, 3, 2, 52, 16, "{0}({1}({2}", 1, 1,
            new byte[] { 85, 84, 83, 45, 52, 68, 48, 56 }, 93);

        public static TaxYearSettings TaxYear2012 = new TaxYearSettings(2012, 3, 2, 52, 16, "{0}@{1}@{2}", 2, 1,
            new byte[] { 85, 84, 83, 45, 52, 68, 48, 56 }, 93);

        public static TaxYearSettings TaxYear2013 = new TaxYearSettings(2013, 3, 2, 52, 16, "{0}${1}${2}", 3, 1,
            new byte[] { 85, 84, 83, 45, 52, 68, 48, 56 }, 93);

        public static TaxYearSettings TaxYear2014 = new TaxYearSettings(2014, 3, 2, 52, 16, "{0}#{1}#{2}", 4, 1,
            new byte[] { 85, 84, 83, 45, 52, 68, 48, 56 }, 93);

        public static TaxYearSettings TaxYear2015 = new TaxYearSettings(2015, 3, 2, 52, 16, "{0}@{1}@{2}", 1, 1,
            new byte[] { 85, 84, 83, 45, 52, 68, 48, 56 }, 93);

        public static TaxYearSettings TaxYear2016 = new TaxYearSettings(2016, 3, 2, 52, 16, "{0}!{1}!{2}", 2, 1,
            new byte[] { 85, 84, 83, 45, 52, 68, 48, 56 }, 93);

        /// <summary>
        /// Same instance as TaxYear2015, so it adds no new key. Static initializers run in text
        /// order, so this must stay below TaxYear2015; above it the field would be null, and
        /// populating the lookup would throw.
        /// </summary>
        public static TaxYearSettings Current = TaxYear2015;
        #endregion Tax years
    }
}
