/*
 * Reports the issuing state and an issuance year range for a nine-digit SSN, using a binary data
 * file loaded once into a static singleton plus in-code range tables. At type initialization Open
 * calls LoadData, which builds a list of SSNDataRecord objects for each of 999 areas, each record
 * holding one group byte per supported year. A failed load leaves the singleton null, which
 * IsDatabaseAvailable reports. GetSSNInformation splits the SSN into area and group, maps the area
 * to a state name, then walks the area's records with FindStartYear and FindEndYear, which compare
 * group ranks through IsGroupInRange.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Globalization;
using System.IO;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	/// <summary>
	/// Inclusive area range _loBound.._hiBound mapped to a state id; the id is one-based, so it is
	/// reduced by one before indexing _stateName.
	/// </summary>
	struct SSNAreaToStateIdMap
	{
		internal SSNAreaToStateIdMap( int loBoound, int hiBound, int stateId )
		{
			_loBound = loBoound;
			_hiBound = hiBound;
			_stateId = stateId;
		}

		internal int _loBound;
		internal int _hiBound;
		internal int _stateId;
	};

   /// <summary>
   /// All lookups go through the static _instance; its only instance state is _ssnRecords, filled
   /// once by LoadData and read afterwards by FindArea.
   /// </summary>
   internal class SSNDatabase
   {
        #region static data
        // Used to order ssn grops from lest to biggest
        static byte[] _ssnRange =
            { 	1, 51,	2, 52,	3, 53,	4, 54, 	5,  6,	55,	7,	56, 
			    8, 57,	9, 58, 10,	59, 11,	60,	12,	61,	13,	62,	14,
			    63, 15, 64, 16, 65, 17, 66, 18,	67,	19,	68,	20,	69,
			    21, 70, 22, 71, 23, 72, 24, 73,	25,	74,	26,	75,	27,
			    76, 28, 77, 29, 78, 30, 79, 31, 80,	32,	81,	33,	82,
			    34, 83, 35, 84, 36, 85,	37,	86, 38,	87,	39,	88,	40,
			    89, 41, 90, 42, 91,	43,	92, 44,	93,	45,	94,	46,	95,
			    47, 96, 48, 97, 49,	98,	50,	99 };

        // Converts area numer and the whole botch of data about SSNS to State That 
        // Assigned It 
        static SSNAreaToStateIdMap[] _ssnAreaToStateId = 
            {
                new SSNAreaToStateIdMap(1, 3, 1),    
                new SSNAreaToStateIdMap(4, 7, 2),     
                new SSNAreaToStateIdMap(8, 9, 3),     
                new SSNAreaToStateIdMap(10, 34, 4),   
                new SSNAreaToStateIdMap(35, 39, 5),   
                new SSNAreaToStateIdMap(40, 49, 6),   
                new SSNAreaToStateIdMap(50, 134, 7),  
                new SSNAreaToStateIdMap(135, 158, 8), 
                new SSNAreaToStateIdMap(159, 211, 9), 
                new SSNAreaToStateIdMap(212, 220, 10),
                new SSNAreaToStateIdMap(221, 222, 11),
                new SSNAreaToStateIdMap(223, 231, 12),
                new SSNAreaToStateIdMap(691, 699, 12),
                new SSNAreaToStateIdMap(233, 236, 13),
                new SSNAreaToStateIdMap(232, 232, 58),
                new SSNAreaToStateIdMap(237, 246, 14),
                new SSNAreaToStateIdMap(681, 690, 14),
                new SSNAreaToStateIdMap(247, 251, 15),
                new SSNAreaToStateIdMap(654, 658, 15),
                new SSNAreaToStateIdMap(252, 260, 16),
                new SSNAreaToStateIdMap(667, 675, 16),
                new SSNAreaToStateIdMap(261, 267, 17),
                new SSNAreaToStateIdMap(589, 595, 17),
                new SSNAreaToStateIdMap(268, 302, 18),
                new SSNAreaToStateIdMap(303, 317, 19),
                new SSNAreaToStateIdMap(318, 361, 20),
                new SSNAreaToStateIdMap(362, 386, 21),
                new SSNAreaToStateIdMap(387, 399, 22),
                new SSNAreaToStateIdMap(400, 407, 23),
                new SSNAreaToStateIdMap(408, 415, 24),
                new SSNAreaToStateIdMap(756, 763, 24),
                new SSNAreaToStateIdMap(416, 424, 25),
                new SSNAreaToStateIdMap(425, 428, 26),
                new SSNAreaToStateIdMap(587, 587, 26),
                new SSNAreaToStateIdMap(588, 588, 26),
                new SSNAreaToStateIdMap(752, 755, 26),
                new SSNAreaToStateIdMap(429, 432, 27),
                new SSNAreaToStateIdMap(676, 679, 27),
                new SSNAreaToStateIdMap(433, 439, 28),
                new SSNAreaToStateIdMap(659, 665, 28),
                new SSNAreaToStateIdMap(440, 448, 29),
                new SSNAreaToStateIdMap(449, 467, 30),
                new SSNAreaToStateIdMap(627, 645, 30),
                new SSNAreaToStateIdMap(468, 477, 31),
                new SSNAreaToStateIdMap(478, 485, 32),
                new SSNAreaToStateIdMap(486, 500, 33),
                new SSNAreaToStateIdMap(501, 502, 34),
                new SSNAreaToStateIdMap(503, 504, 35),
                new SSNAreaToStateIdMap(505, 508, 36),
                new SSNAreaToStateIdMap(509, 515, 37),
                new SSNAreaToStateIdMap(516, 517, 38),
                new SSNAreaToStateIdMap(518, 519, 39),
                new SSNAreaToStateIdMap(520, 520, 40),
                new SSNAreaToStateIdMap(521, 524, 41),
                new SSNAreaToStateIdMap(650, 653, 41),
                new SSNAreaToStateIdMap(525, 525, 42),
                new SSNAreaToStateIdMap(585, 585, 42),
                new SSNAreaToStateIdMap(648, 648, 42),
                new SSNAreaToStateIdMap(649, 649, 42),
                new SSNAreaToStateIdMap(526, 527, 43),
                new SSNAreaToStateIdMap(600, 601, 43),
                new SSNAreaToStateIdMap(764, 765, 43),
                new SSNAreaToStateIdMap(528, 529, 44),
                new SSNAreaToStateIdMap(646, 647, 44),
                new SSNAreaToStateIdMap(530, 530, 45),
                new SSNAreaToStateIdMap(680, 680, 45),
                new SSNAreaToStateIdMap(531, 539, 46),
                new SSNAreaToStateIdMap(540, 544, 47),
                new SSNAreaToStateIdMap(545, 573, 48),
                new SSNAreaToStateIdMap(602, 626, 48),
                new SSNAreaToStateIdMap(574, 574, 49),
                new SSNAreaToStateIdMap(575, 576, 50),
                new SSNAreaToStateIdMap(750, 751, 50),
                new SSNAreaToStateIdMap(577, 579, 51),
                new SSNAreaToStateIdMap(580, 580, 59),
                new SSNAreaToStateIdMap(581, 584, 53),
                new SSNAreaToStateIdMap(596, 599, 53),
                new SSNAreaToStateIdMap(586, 586, 54),
                new SSNAreaToStateIdMap(700, 728, 57),
                new SSNAreaToStateIdMap(766, 772, 17)
            };

        //Map to convert state Ids to state names
        static string[] _stateName = 
            {
                "New Hampshire",
                "Maine",
                "Vermont",
                "Massachusetts",
                "Rhode Island",
                "Connecticut",
                "New York",
                "New Jersey",
                "Pennsylvania",
                "Maryland",
                "Delaware",
                "Virginia",
                "West Virginia",
                "North Carolina",
                "South Carolina",
                "Georgia",
                "Florida",
                "Ohio",
                "Indiana",
                "Illinois",
                "Michigan",
                "Wisconsin",
                "Kentucky",
                "Tennessee",
                "Alabama",
                "Mississippi",
                "Arkansas",
                "Louisiana",
                "Oklahoma",
                "Texas",
                "Minnesota",
                "Iowa",
                "Missouri",
                "North Dakota",
                "South Dakota",
                "Nebraska",
                "Kansas",
                "Montana",
                "Idaho",
                "Wyoming",
                "Colorado",
                "New Mexico",
                "Arizona",
                "Utah",
                "Nevada",
                "Washington",
                "Oregon",
                "California",
                "Alaska",
                "Hawaii",
                "District of Columbia",
                "Virgin Islands",
                "Puerto Rico",
                "Guam/Amer.Samoa/Philipine Is.",
                "American Samoa",
                "Philippine Islands",
                "Railroad Board",
                "West Virginia/North Carolina",
                "Virgin Islands/Puerto Rico",
                "!UNKNOWN STATE!",
                "Enumeration at Entry"
            };
        #endregion

        #region member functions
        /// <summary>
        /// Reads the "SSNDatabase Path" app setting. A missing or empty value returns string.Empty,
        /// so Path.Combine in LoadData yields the bare file name, which is then resolved against
        /// the process's current directory.
        /// </summary>
        static string BasePath
        {
            get
            {
                string path = ConfigurationSettings.AppSettings["SSNDatabase Path"];

                if ( path == null || path.Length == 0 )
                {
                    return string.Empty;
                }

                // A relative setting is anchored to the application base directory, so the result
                // does not depend on the directory the process was started from.
                if ( !Path.IsPathRooted( path ) )
                    path = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, path );

                return path;
            }
        }
		
        /// <summary>
        /// Scans the range table in array order and returns the first entry whose inclusive bounds
        /// contain the area. An area covered by no entry, such as 900, falls back to
        /// DeafaultStateId (60).
        /// </summary>
        private static int StateIdByArea( int area )
        {
            foreach( SSNAreaToStateIdMap am in _ssnAreaToStateId )
            if( area >= am._loBound && area <= am._hiBound)
                return am._stateId;

            // unknown area - our DefaultStateId
            return SSNDatabaseConstants.DeafaultStateId; 
        }

        /// <summary>
        /// Takes a zero-based index and throws ArgumentException outside 0 to Length - 1; for
        /// example, the fallback id 60 arrives here as 59 and selects "!UNKNOWN STATE!".
        /// </summary>
        private static string StateNameById( int stateId )
        {
            if(stateId < 0 || stateId > _stateName.Length - 1)
                throw new ArgumentException( string.Format(
                                                CultureInfo.InvariantCulture, "Wrong StateId {0}", stateId ) );

            return _stateName[stateId];
        }

        /// <summary>
        /// Expects the file to begin with one Int32 offset per area (999, matching _ssnRecords).
        /// The offsets are followed by records, each made of a UInt16 area key, a state byte and
        /// SSNYearDataLength (60) group bytes, and consecutive records sharing a key belong to one
        /// area. Returns false when the file is absent or an offset points past the end of the
        /// stream; Open then discards the instance.
        /// </summary>
        private bool LoadData()
        {
            string dbPath = Path.Combine( BasePath, SSNDatabaseConstants.SSNDatabseFile );

            if(File.Exists( dbPath ))
            {
                using( StreamReader sr = new StreamReader( dbPath ) )
                {
                    using( BinaryReader reader = new BinaryReader( sr.BaseStream ) )
                    {
                        // Since some SSN areas have no SSN data e.g. no ssn was issued.
                        // Therefore for such areas the offset in the table is (-1). This indicates that
                        // there is no SSN data for that area.

                        // Read all offsets to internal array
                        int[] arEnt = new int[_ssnRecords.Length];
                        int i = 0;
                        for(; i < _ssnRecords.Length; i++)
                        {
                            int value = reader.ReadInt32();

                            // Only offsets beyond the stream length are rejected here; -1 passes
                            // this check and is treated as the no-data marker in the second pass.
                            if( value > sr.BaseStream.Length )
                                return false;

                            arEnt[i] = value;
                        }

                        // start from the first record
                        i = 0;

                        // Read records, record after record.
                        // Each record starts with uint16 area key followed by the state byte
                        // and the ssn group data for each supported year.
                        foreach(int item in arEnt)
                        {
                            // A null slot makes FindArea return null for this area, which
                            // GetSSNInformation treats as no information.
                            if( item == -1 )
                            {
                                _ssnRecords[i] = null;
                            }
                            else
                            {
                                _ssnRecords[i] = new ArrayList();
                                // Each area seeks to its own absolute offset, so the order of
                                // record blocks in the file body need not follow the offset table.
                                reader.BaseStream.Seek( item, SeekOrigin.Begin );

                                // read area key
                                ushort key = reader.ReadUInt16();
                                // current field that indicates area
                                ushort area = key;

                                // continue searching for fields data until getting different area(key) value
                                while(key == area)
                                {
                                    // get the state
                                    byte state = reader.ReadByte();

                                    // copy ssn data
                                    SSNDataRecord ssnYears = new SSNDataRecord( state, key, reader.ReadBytes( SSNDatabaseConstants.SSNYearDataLength ) );
                                    // Records are appended in file order, and that order is the
                                    // position FindArea's callers step through. The first key that
                                    // differs is read but left unused, since the next area
                                    // repositions with its own Seek.
                                    _ssnRecords[i].Add( ssnYears );

                                    // reset old area
                                    area = key;

                                    // read another key if available
                                    if(reader.BaseStream.Position < reader.BaseStream.Length)
                                        key = reader.ReadUInt16();
                                    else
                                        break;

                                }
                            }

                            // increment index in array
                            i++;
                        }
                    }
                }

                // Reaching here means every offset passed the length check; the using blocks
                // dispose both readers on this return and on the early false return.
                return true;
            }

            return false; // Data file is not present, or SSN database Path is not set.
        }
        #endregion

        #region Instance

        /// <summary>
        /// Builds and loads a fresh instance, returning null when LoadData fails so that
        /// IsDatabaseAvailable reports the missing database rather than exposing an empty one.
        /// </summary>
        static private SSNDatabase Open()
        {
            SSNDatabase instance = new SSNDatabase();
            if( !instance.LoadData() )
                instance = null;

            return instance;
        }

        /// <summary>
        /// Assigned during type initialization, after the static tables declared above it, so the
        /// file is read at most once per application domain.
        /// </summary>
        static SSNDatabase _instance = Open();
        #endregion

        #region Implementation
        // Returns true if currentGroup is within defined ssn range
        static private bool IsGroupInRange( int low, int high, int current )
        {
            // Compares groups by their entry in _ssnRange at group - 1 rather than by numeric
            // value, and treats low and high as inclusive, with zero meaning unbounded on that
            // side. With both bounds non-zero, current must rank between them. With low zero,
            // current must rank at or below high. Otherwise current must rank at or above low.
            // Both callers here always pass exactly one zero bound.
            if( low != 0 && high != 0 )
                return _ssnRange[low - 1] <= _ssnRange[current - 1] && !( _ssnRange[current - 1] > _ssnRange[high - 1] );
            else if( low == 0 )
                return _ssnRange[current - 1] <= _ssnRange[high - 1];

            return _ssnRange[low - 1] <= _ssnRange[current - 1];
        }

        /// <summary>
        /// Returns the latest year up to CurrentTaxYear whose recorded group is non-zero and ranks
        /// at or below ssnGroup, possibly moved one year later, or 0 when no year qualifies.
        /// </summary>
        private static int FindStartYear( SSNDataRecord ssnRecord, int ssnGroup )
        {
            int startYear = 0;

            // 2006 - 1951 = 55, so indexes 0 to 55 cover the years 1951 through 2006 out of the 60
            // stored bytes.
            int lastYear = SSNDatabaseConstants.CurrentTaxYear - SSNDatabaseConstants.StartOfSupportedYearsRange;
            // continue searching for start year till the current tax year
            for( int i = 0; i <= lastYear; i++ )
            {
                // Index i holds the group byte recorded for year 1951 + i; a zero byte means no
                // value and is skipped.
                int yearRange = ssnRecord[i];
                // The loop runs upward and overwrites, so the last qualifying year wins; if 1960
                // and 1962 both qualify, startYear ends as 1962.
                if( yearRange != 0 &&
                    IsGroupInRange(yearRange, 0, ssnGroup))
                    startYear = i + SSNDatabaseConstants.StartOfSupportedYearsRange;
            }

            // shift start year up on one year,
            // but dont move the start year if the current group still in the bin (defined range)
            if( startYear != 0 && startYear < SSNDatabaseConstants.CurrentTaxYear &&
                _ssnRange[ssnRecord[startYear - SSNDatabaseConstants.StartOfSupportedYearsRange] - 1] <
                _ssnRange[ssnGroup - 1] )
                startYear++;

            // The step above moves the year one later when that year's recorded group ranks
            // strictly below ssnGroup and the year is before CurrentTaxYear: 1962 becomes 1963, an
            // exact rank match stays 1962, and 2006 is never moved.
            return startYear;
        }
        /// <summary>
        /// Returns the earliest year up to CurrentTaxYear whose recorded group is non-zero and
        /// ranks at or above ssnGroup, or 0 when none does.
        /// </summary>
        private static int FindEndYear( SSNDataRecord ssnRecord, int ssnGroup )
        {
            int endYear = 0;

            int lastYear = SSNDatabaseConstants.CurrentTaxYear - SSNDatabaseConstants.StartOfSupportedYearsRange;
            // Walking downward and overwriting leaves the smallest qualifying year; if 1970 and
            // 1975 qualify, endYear ends as 1970.
            for( int i = lastYear; i >= 0; i-- )
            {
                int yearRange = ssnRecord[i];

                if( yearRange != 0 &&
                    IsGroupInRange(0, yearRange, ssnGroup))
                    endYear = i + SSNDatabaseConstants.StartOfSupportedYearsRange;
            }

            return endYear;
        }

        /// <summary>
        /// Area is one-based (1 to 999 from three digits) and maps to slot area - 1. Returns the
        /// record at position within that area's list, or null for an area with no data or a
        /// position past the end. It dereferences _instance, so it needs IsDatabaseAvailable to be
        /// true.
        /// </summary>
        private static SSNDataRecord FindArea( int area, int position )
        {
            ArrayList ar = _instance._ssnRecords[area - 1];
            if( ar !=null )
                return ( position < ar.Count ) ? (SSNDataRecord)ar[position] : null;

            return null;
        }
        #endregion

        #region Public memebers
        /// <summary>
        /// Returns false when the input is null or not nine characters long, when the area or group
        /// digits are zero, or when no end year is found; state may already be set by then.
        /// Non-numeric digits make Convert throw FormatException instead of returning false.
        /// </summary>
        public static bool GetSSNInformation( string  ssn, out string state, out int startYear, out int endYear )
        {
            state = string.Empty;
            startYear = endYear = 0;

            // only SSN of 9 digits is accepted
            if( ssn == null || ssn.Length != 9)
                return false;

            // get area code
            ushort area = Convert.ToUInt16( ssn.Substring( 0, 3 ), CultureInfo.InvariantCulture );
            // Area 000 is rejected before any lookup, since FindArea would otherwise index slot
            // -1.
            if( area == 0 )
                return false;

            // get issuing state
            state = StateNameById( SSNDatabase.StateIdByArea( area ) - 1 );

            // get group number
            int groupNumber = Convert.ToInt32( ssn.Substring( 3, 2 ), CultureInfo.InvariantCulture );
            // Group 00 is rejected after state has already been assigned; it would otherwise index
            // _ssnRange at -1 inside IsGroupInRange.
            if(groupNumber == 0)
                return false;

            // Selects successive records within the area's list, starting with the first.
            int pos = 0;

            // Input SSN may match multiple records of the same area.
            // To resolve this dilemma we request all area records from SSNDatabase 
            // until both start and end year is found or no more records is found for that area
            SSNDataRecord ssnRecord = FindArea( area, pos );
            // In each iteration the body sets startYear from the current record, then the iterator
            // sets endYear from that same record and advances pos. The loop stops once both years
            // are non-zero or the records run out, so the reported pair comes from the last record
            // examined.
            if( ssnRecord != null )
                for( ; (startYear == 0 || endYear == 0) && ssnRecord != null; // runs while correct years is not found
                    endYear = FindEndYear( ssnRecord, groupNumber ),          // but not for the loop start
                    ssnRecord = FindArea( area, ++pos ) )
                    startYear = FindStartYear( ssnRecord, groupNumber );

            // unknown area or last group was requested. miss it. no information available
            if( endYear == 0 )
                return false;

            // swap years since from the start we search for the next year issued rather then initial one
            if( startYear > endYear )
            {
                // Swapped when the start lands later than the end; for example, start 1975 and end
                // 1970 come back as 1970 and 1975.
                int tmp = startYear;
                startYear = endYear;
                endYear = tmp;
            }

            return true;
        }

        #endregion
        #region Properties
        /// <summary>
        /// False when Open found no file or a bad offset; GetSSNInformation depends on this being
        /// true.
        /// </summary>
        public static bool IsDatabaseAvailable
        {
            get
            {
                return _instance != null;
            }
        }
        #endregion

        /// <summary>
        /// One slot per area at index area - 1; a null slot means the file marked that area with
        /// offset -1.
        /// </summary>
        private ArrayList[] _ssnRecords = new ArrayList[SSNDatabaseConstants.SSNDataRecorsCount];
    }

    /// <summary>
    /// Intermaediate class that contains SSN database constants.
    /// </summary>
    internal class SSNDatabaseConstants
    {
        /// <summary>
        /// Combined with BasePath in LoadData.
        /// </summary>
        internal const string SSNDatabseFile                     = "SSNData.dat";
        /// <summary>
        /// Number of area slots and of Int32 offsets read from the head of the file.
        /// </summary>
        internal const int    SSNDataRecorsCount                 = 999;
        /// <summary>
        /// Returned by StateIdByArea for areas no range covers; reduced by one, it indexes the
        /// second-to-last _stateName entry.
        /// </summary>
        internal const int    DeafaultStateId                    = 60;

        internal const int    StartOfSupportedYearsRange         = 1951;
        internal const int    EndOfSupportedYearsrange           = 2010;
        /// <summary>
        /// 2010 - 1951 + 1 = 60 bytes per record, one per year from 1951 through 2010.
        /// </summary>
        internal const int    SSNYearDataLength                  = EndOfSupportedYearsrange - StartOfSupportedYearsRange + 1;
        /// <summary>
        /// Upper year bound for both year searches, so stored bytes past index 55 are loaded but
        /// never consulted.
        /// </summary>
        internal const int    CurrentTaxYear                     = 2006;
        
        /// <summary>
        /// The private constructor keeps this a constants-only holder.
        /// </summary>
        private SSNDatabaseConstants(){}
    }

	/// <summary>
	/// Read-only record of one area entry: a state byte, an area key and one group byte per
	/// supported year, indexed by year minus StartOfSupportedYearsRange.
	/// </summary>
	internal class SSNDataRecord
	{
		internal SSNDataRecord(byte state, ushort area, byte[] ssnGroups)
		{
			// A null byte array is refused up front, because Length and the indexer dereference
			// it.
			if(ssnGroups == null)
				throw new ArgumentNullException("yearsRange is null");

			_state = state;
			_area = area;
			_ssnGroups = ssnGroups;
		}

		internal ushort Area { get { return _area; } }
		internal byte State { get { return _state; } }
		internal int Length { get { return _ssnGroups.Length; } }
		/// <summary>
		/// No check beyond the array's own; an index at or past Length throws
		/// IndexOutOfRangeException.
		/// </summary>
		internal byte this[int index]
		{
			get { return _ssnGroups[index]; }
		}
		private ushort _area;
		private byte _state;

		private byte[] _ssnGroups = null;
	}

	/// <summary>
	/// Mutable holder of an SSN with issuance years and state, plus name and birth year.
	/// Implementing IDiagnosticLink lets it be set as a DiagnosticResult link. No property
	/// validates its value, and the fields stay null or 0 until set.
	/// </summary>
	internal class SSNInformation: ISSNInformation, IDiagnosticLink
	{
		#region ISSNInformation Members
		public string SSN
		{
			get { return _ssn; }
			set	{_ssn = value;}
		}
		public int YearIssuedStart
		{
			get { return _yearIssuedStart; }
			set	{ _yearIssuedStart = value;}
		}
		public int YearIssuedEnd
		{
			get { return _yearIssuedEnd; }
			set	{ _yearIssuedEnd = value;}
		}
		public string StateIssued
		{
			get { return _stateIssued; }
			set	{ _stateIssued = value;}
		}
		public string Name
		{
			get { return _name; }
			set	{_name = value;}
		}
		public string LastName
		{
			get { return _lastName; }
			set	{ _lastName = value; }
		}
		public int YearBorn
		{
			get { return _yearBorn; }
			set	{ _yearBorn = value; }
		}
		#endregion
		string  _ssn;
		int	    _yearIssuedStart;
		int	    _yearIssuedEnd;
		string	_stateIssued;
		string  _name;
		string  _lastName;
		int	    _yearBorn;
	}
} //! FenteDor.Diagnostics.Tax
