/*
 * Maps a nine-digit SSN to an issuing state name and a range of issuance years. It uses a binary
 * data file loaded once into a static instance, plus in-code area-to-state and state-name tables.
 * Open and LoadData read the file during type initialization. GetSSNInformation then turns the
 * three-digit area into a state through StateIdByArea and StateNameById, and matches the two-digit
 * group against per-year group bytes for that area through FindArea, FindStartYear and
 * FindEndYear. IsDatabaseAvailable reports whether loading succeeded and must be true before
 * GetSSNInformation runs, because the lookup reads the loaded instance.
 */
using System;
using System.IO;
using System.Collections;
using System.Globalization;
using System.Configuration;

namespace FenteDor.Diagnostics.Tax.SSNDiagnostics
{
  /// <summary>
  /// One inclusive area range, _loBound to _hiBound, mapped to a 1-based state id.
  /// </summary>
  struct SSNAreaToStateIdMap
  {
    public int _loBound;
    public int _hiBound;
    public int _stateId;

    public SSNAreaToStateIdMap(int loBoound, int hiBound, int stateId)
    {
      _loBound = loBoound;
      _hiBound = hiBound;
      _stateId = stateId;
    }
  }

  class SSNDatabase
  {
    /// <summary>
    /// Reads the "SSNDatabase Path" app setting. A missing or empty setting gives an empty string,
    /// so LoadData looks for the bare file name relative to the current directory. A relative
    /// setting is resolved against the application base directory.
    /// </summary>
    static string BasePath
    {
      get
      {
        string SSNDatabasePath = ConfigurationManager.AppSettings["SSNDatabase Path"];
        if (SSNDatabasePath == null || SSNDatabasePath.Length == 0)
          return string.Empty;

        if (!Path.IsPathRooted(SSNDatabasePath))
          SSNDatabasePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SSNDatabasePath);

        return SSNDatabasePath;
      }
    }

    /// <summary>
    /// Scans the map in array order and returns the first range that contains the area. An area
    /// that no entry covers, such as 800, gets DeafaultStateId 60, which becomes "!UNKNOWN STATE!"
    /// after the minus-one in GetSSNInformation.
    /// </summary>
    static int StateIdByArea(int area)
    {
      foreach (SSNAreaToStateIdMap item in _ssnAreaToStateId)
        if (area >= item._loBound && area <= item._hiBound)
          return item._stateId;

      return SSNDatabaseConstants.DeafaultStateId;
    }

    /// <summary>
    /// Takes a 0-based index, one less than the ids in the map. With 61 names the valid range is
    /// 0..60; anything else throws instead of returning empty.
    /// </summary>
    static string StateNameById(int stateId)
    {
      if (stateId < 0 || stateId > _stateName.Length - 1)
        throw new ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Wrong StateId {0}", stateId));

      return _stateName[stateId];
    }

    #region instance data and methods

    /// <summary>
    /// One slot per area 001..999, stored at index area-1. Each slot holds that area's
    /// SSNDataRecord list in file order, or null when the file has no data for the area.
    /// </summary>
    readonly ArrayList[] _ssnRecords = new ArrayList[SSNDatabaseConstants.SSNDataRecorsCount];

    public SSNDatabase()
    {
    }

    /// <summary>
    /// Reads this layout: a header of 999 Int32 absolute offsets, one per area, with -1 meaning
    /// none. At each offset is a run of records, each made of a UInt16 area, a state byte and
    /// SSNYearDataLength group bytes. The run continues while the next UInt16 repeats the same
    /// area. Returns false when the file is missing or an offset lies past the end of the stream.
    /// </summary>
    bool LoadData()
    {
      string SSNDatabaseFile = Path.Combine(BasePath, SSNDatabaseConstants.SSNDatabseFile);

      if (File.Exists(SSNDatabaseFile))
      {
        using(StreamReader f = new StreamReader(SSNDatabaseFile))
        using(BinaryReader b = new BinaryReader(f.BaseStream))
        {
          int[] positionIndicies = new int[_ssnRecords.Length];

          int pos = 0;
          while (pos < _ssnRecords.Length)
          {
            int areaPosition = b.ReadInt32();
            // One bad offset aborts the whole load, and Open then stores null.
            if (areaPosition > f.BaseStream.Length)
              return false;

            positionIndicies[pos] = areaPosition;
            pos++;
          }

          pos = 0;
          foreach (int item in positionIndicies)
          {
            if (item == -1)
              _ssnRecords[pos] = null; //No data for the area
            else
            {
              _ssnRecords[pos] = new ArrayList();

              // Offsets count from the start of the file, so every area's run is read
              // independently of the previous one.
              b.BaseStream.Seek(item, SeekOrigin.Begin);

              ushort area = b.ReadUInt16();
              ushort newArea = area;

              // area is the header just read and newArea is the previous one, so the loop keeps
              // going while consecutive headers match. A differing header's two bytes are
              // consumed, which does no harm because the next slot seeks to its own offset.
              while (area == newArea)
              { 
                byte state = b.ReadByte();
                _ssnRecords[pos].Add(new SSNDataRecord(state, area, b.ReadBytes(SSNDatabaseConstants.SSNYearDataLength)));

                newArea = area;
                // Stops at the end of the stream so that no header is read past the last record.
                if (b.BaseStream.Position >= b.BaseStream.Length)
                  break;
                
                area = b.ReadUInt16();
              }
            }
            pos++;
          }
        }

        return true;
      }
      else
        return false;
    }
    #endregion

    #region static data and methods

    /// <summary>
    /// Static initializers run in textual order, so Open and LoadData execute before _ssnRange,
    /// _ssnAreaToStateId and _stateName are assigned. The load path must not use those tables. A
    /// failed load leaves null here.
    /// </summary>
    private static readonly SSNDatabase _instance = Open();
    /// <summary>
    /// Comparison keys for groups 01..99: group g uses the entry at index g-1. IsGroupInRange
    /// compares these keys, never the raw group numbers.
    /// </summary>
    private static readonly byte[] _ssnRange =
        { 1,51,2,52,3,53,4,54,5,6,55,7,56,8,57,9,58,10,59,11,60,12,61,13,62,14,63,15,64,16,65,17,66,18,67,
          19,68,20,69,21,70,22,71,23,72,24,73,25,74,26,75,27,76,28,77,29,78,30,79,31,80,32,81,33,82,34,83,
          35,84,36,85,37,86,38,87,39,88,40,89,41,90,42,91,43,92,44,93,45,94,46,95,47,96,48,97,49,98,50,99 };

    /// <summary>
    /// Several states own more than one range, and the first containing entry in this array wins.
    /// </summary>
    static readonly SSNAreaToStateIdMap[] _ssnAreaToStateId =
      { new SSNAreaToStateIdMap(001, 003, 1),  // NH
        new SSNAreaToStateIdMap(004, 007, 2),  // ME
        new SSNAreaToStateIdMap(008, 009, 3),  // VT
        new SSNAreaToStateIdMap(010, 034, 4),  // MA
        new SSNAreaToStateIdMap(035, 039, 5),  // RI
        new SSNAreaToStateIdMap(040, 049, 6),  // CT
        new SSNAreaToStateIdMap(050, 134, 7),  // NY
        new SSNAreaToStateIdMap(135, 158, 8),  // NJ
        new SSNAreaToStateIdMap(159, 211, 9),  // PA
        new SSNAreaToStateIdMap(212, 220, 10), // MD
        new SSNAreaToStateIdMap(221, 222, 11), // DE
        new SSNAreaToStateIdMap(223, 231, 12), // VA
        new SSNAreaToStateIdMap(691, 699, 12), // VA  (part of Pre 1973)
        new SSNAreaToStateIdMap(232, 232, 58), // WV/NC
        new SSNAreaToStateIdMap(233, 236, 13), // WV
        new SSNAreaToStateIdMap(237, 246, 14), // NC
        new SSNAreaToStateIdMap(681, 690, 14), // NC  (part of Pre 1973)
        new SSNAreaToStateIdMap(247, 251, 15), // SC
        new SSNAreaToStateIdMap(654, 658, 15), // SC  (part of Pre 1973)
        new SSNAreaToStateIdMap(252, 260, 16), // GA
        new SSNAreaToStateIdMap(667, 675, 16), // GA  (part of Pre 1973)
        new SSNAreaToStateIdMap(261, 267, 17), // FL
        new SSNAreaToStateIdMap(589, 595, 17), // FL  (part of Pre 1973)
        new SSNAreaToStateIdMap(268, 302, 18), // OH
        new SSNAreaToStateIdMap(303, 317, 19), // IN
        new SSNAreaToStateIdMap(318, 361, 20), // IL
        new SSNAreaToStateIdMap(362, 386, 21), // MI
        new SSNAreaToStateIdMap(387, 399, 22), // WI
        new SSNAreaToStateIdMap(400, 407, 23), // KY
        new SSNAreaToStateIdMap(408, 415, 24), // TN
        new SSNAreaToStateIdMap(756, 763, 24), // TN  (part of Pre 1973)
        new SSNAreaToStateIdMap(416, 424, 25), // AL
        new SSNAreaToStateIdMap(425, 428, 26), // MS
        new SSNAreaToStateIdMap(587, 587, 26), // MS  (part of Pre 1973)
        new SSNAreaToStateIdMap(588, 588, 26), // MS  (part of Pre 1973)
        new SSNAreaToStateIdMap(752, 755, 26), // MS  (part of Pre 1973)
        new SSNAreaToStateIdMap(429, 432, 27), // AR
        new SSNAreaToStateIdMap(676, 679, 27), // AR  (part of Pre 1973)
        new SSNAreaToStateIdMap(433, 439, 28), // LA
        new SSNAreaToStateIdMap(659, 665, 28), // LA  (part of Pre 1973)
        new SSNAreaToStateIdMap(440, 448, 29), // OK
        new SSNAreaToStateIdMap(449, 467, 30), // TX
        new SSNAreaToStateIdMap(627, 645, 30), // TX  (part of Pre 1973)
        new SSNAreaToStateIdMap(468, 477, 31), // MN
        new SSNAreaToStateIdMap(478, 485, 32), // IA
        new SSNAreaToStateIdMap(486, 500, 33), // MO
        new SSNAreaToStateIdMap(501, 502, 34), // ND
        new SSNAreaToStateIdMap(503, 504, 35), // SD
        new SSNAreaToStateIdMap(505, 508, 36), // NE
        new SSNAreaToStateIdMap(509, 515, 37), // KS
        new SSNAreaToStateIdMap(516, 517, 38), // MT
        new SSNAreaToStateIdMap(518, 519, 39), // ID
        new SSNAreaToStateIdMap(520, 520, 40), // WY
        new SSNAreaToStateIdMap(521, 524, 41), // CO
        new SSNAreaToStateIdMap(650, 653, 41), // CO  (part of Pre 1973)
        new SSNAreaToStateIdMap(525, 525, 42), // NM
        new SSNAreaToStateIdMap(585, 585, 42), // NM  (part of Pre 1973)
        new SSNAreaToStateIdMap(648, 648, 42), // NM  (part of Pre 1973)
        new SSNAreaToStateIdMap(649, 649, 42), // NM  (part of Pre 1973)
        new SSNAreaToStateIdMap(526, 527, 43), // AZ
        new SSNAreaToStateIdMap(600, 601, 43), // AZ  (part of Pre 1973)
        new SSNAreaToStateIdMap(764, 765, 43), // AZ  (part of Pre 1973)
        new SSNAreaToStateIdMap(528, 529, 44), // UT
        new SSNAreaToStateIdMap(646, 647, 44), // UT  (part of Pre 1973)
        new SSNAreaToStateIdMap(530, 530, 45), // NV
        new SSNAreaToStateIdMap(680, 680, 45), // NV  (part of Pre 1973)
        new SSNAreaToStateIdMap(531, 539, 46), // WA
        new SSNAreaToStateIdMap(540, 544, 47), // OR
        new SSNAreaToStateIdMap(545, 573, 48), // CA
        new SSNAreaToStateIdMap(602, 626, 48), // CA  (part of Pre 1973)
        new SSNAreaToStateIdMap(574, 574, 49), // AK
        new SSNAreaToStateIdMap(575, 576, 50), // HI
        new SSNAreaToStateIdMap(750, 751, 50), // HI  (part of Pre 1973)
        new SSNAreaToStateIdMap(577, 579, 51), // DC
        new SSNAreaToStateIdMap(580, 580, 59), // Virgin Islands/Puerto Rico
        new SSNAreaToStateIdMap(581, 584, 53), // Puerto Rico and Virgin Islands
        new SSNAreaToStateIdMap(596, 599, 53), // Puerto Rico and Virgin Islands  (part of 1973 central file)
        new SSNAreaToStateIdMap(586, 586, 54), // Guam, AmeriSamoa, Phillipine
        new SSNAreaToStateIdMap(700, 728, 57), // Railroad
        new SSNAreaToStateIdMap(766, 772, 17), // FL  (part of 1973 central file)
      };
#endregion

    /// <summary>
    /// Indexed by state id minus one. Example: area 123 falls in 050–134, which gives id 7, index 6
    /// and "New York".
    /// </summary>
    static readonly string[] _stateName =
    {
      "New Hampshire",
      "Maine",
      "Vermont",
      "Massachusetts",
      "Rhode Island",   //5
      "Connecticut",
      "New York",
      "New Jersey",
      "Pennsylvania",
      "Maryland",   //10
      "Delaware",
      "Virginia",
      "West Virginia",
      "North Carolina",
      "South Carolina", //15
      "Georgia",
      "Florida",
      "Ohio",
      "Indiana",
      "Illinois", //20
      "Michigan",
      "Wisconsin",
      "Kentucky",
      "Tennessee",
      "Alabama",  //25
      "Mississippi",
      "Arkansas",
      "Louisiana",
      "Oklahoma",
      "Texas",      //30
      "Minnesota",
      "Iowa",
      "Missouri",
      "North Dakota",
      "South Dakota", //35
      "Nebraska",
      "Kansas",
      "Montana",
      "Idaho",
      "Wyoming",  //40
      "Colorado",
      "New Mexico",
      "Arizona",
      "Utah",
      "Nevada", //45
      "Washington",
      "Oregon",
      "California",
      "Alaska",
      "Hawaii", //50
      "District of Columbia",
      "Virgin Islands",
      "Puerto Rico",
      "Guam/Amer.Samoa/Philipine Is.",
      "American Samoa", //55
      "Philippine Islands",
      "Railroad Board",
      "West Virginia/North Carolina",
      "Virgin Islands/Puerto Rico",
      "!UNKNOWN STATE!", //60
      "Enumeration at Entry"  //61
    };

    /// <summary>
    /// Returns null when the file is missing or its header is invalid.
    /// </summary>
    static SSNDatabase Open()
    {
      SSNDatabase ssnDb = new SSNDatabase();
      if (!ssnDb.LoadData())
        ssnDb = null;

      return ssnDb;
    }
    
    /// <summary>
    /// Groups are 1-based and compared through their _ssnRange keys. A zero bound leaves that side
    /// open: with low=0 only current&lt;=high is tested, and with high=0 only low&lt;=current.
    /// Current must be non-zero, which GetSSNInformation ensures.
    /// </summary>
    static bool IsGroupInRange(int low, int high, int current)
    {
      if (low != 0 && high != 0)
        return _ssnRange[low - 1] <= _ssnRange[current - 1] && _ssnRange[current - 1] <= _ssnRange[high - 1];
      else
        if (low == 0)
          return _ssnRange[current - 1] <= _ssnRange[high - 1];
        else
          return _ssnRange[low - 1] <= _ssnRange[current - 1];
    }
    
    /// <summary>
    /// Walks 1951 up to CurrentTaxYear and keeps the last year whose stored group is non-zero and
    /// has a key at or below the SSN's group key. Zero bytes mean the year has no data.
    /// </summary>
    static int FindStartYear(SSNDataRecord ssnRecord, int ssnGroup)
    {
      int startYear = 0;

      for (int year = SSNDatabaseConstants.StartOfSupportedYearsRange; year <= SSNDatabaseConstants.CurrentTaxYear; year++)
      {
        int gr = ssnRecord[year - SSNDatabaseConstants.StartOfSupportedYearsRange];
        if (gr != 0 && IsGroupInRange(gr, 0, ssnGroup))
          startYear = year;
      }

      // If the group recorded for that year has a key strictly below the SSN's key, the group was
      // reached after that year, so one year is added. For example, a last qualifying year of 1970
      // becomes 1971. No year is added when startYear is 0 or already CurrentTaxYear.
      return startYear != 0 && startYear < SSNDatabaseConstants.CurrentTaxYear && _ssnRange[ssnRecord[startYear - SSNDatabaseConstants.StartOfSupportedYearsRange] - 1] < _ssnRange[ssnGroup-1] ? startYear + 1 : startYear;
    }

    /// <summary>
    /// Walks down from CurrentTaxYear, so the final assignment is the earliest year whose stored
    /// group key is at or above the SSN's group key. The result is 0 when no year qualifies.
    /// </summary>
    static int FindEndYear(SSNDataRecord ssnRecord, int ssnGroup)
    {
      int endYear = 0;

      for (int year = SSNDatabaseConstants.CurrentTaxYear; year >= SSNDatabaseConstants.StartOfSupportedYearsRange; year--)
      {
        int gr = ssnRecord[year - SSNDatabaseConstants.StartOfSupportedYearsRange];
        if (gr != 0 && IsGroupInRange(0, gr, ssnGroup))
          endYear = year;
      }

      return endYear;
    }

    /// <summary>
    /// area must be 1..999 and _instance must be loaded. Returns null when the area has no data or
    /// when position runs past its list.
    /// </summary>
    static SSNDataRecord FindArea(int area, int position)
    {
      ArrayList areaList = _instance._ssnRecords[area - 1];
      if (areaList != null)
      {
        if (position < areaList.Count)
          return (SSNDataRecord)areaList[position];
        else
          return null;
      }
      return null;
    }

    /// <summary>
    /// The out values are reset first. Once the area is non-zero, state is filled in even if the
    /// method later returns false because of group 0 or a missing end year. Input must be nine
    /// characters with no dashes.
    /// </summary>
    public static bool GetSSNInformation(string ssn, out string state, out int startYear, out int endYear)
    {
      state = string.Empty;
      startYear = 0;
      endYear = 0;

      if (ssn == null || ssn.Length != 9)
        return false;

      // Non-digit characters make Convert throw FormatException instead of returning false.
      ushort area = Convert.ToUInt16(ssn.Substring(0, 3),System.Globalization.CultureInfo.InvariantCulture);
      if (area == 0)
        return false;

      state = StateNameById(StateIdByArea(area) - 1);

      int ssnGroup = Convert.ToInt32(ssn.Substring(3, 2),CultureInfo.InvariantCulture);
      if (ssnGroup == 0)
        return false;

      int pos = 0;
      SSNDataRecord ssnRecord = FindArea(area, pos);
      if (ssnRecord != null)
      {
        // Tries the area's records in order while either year is still 0. Each pass overwrites
        // both years, so the result comes from the first record that gives both years, or else
        // from the last record tried.
        while ((startYear == 0 || endYear == 0) && ssnRecord != null)
        {
          startYear = FindStartYear(ssnRecord, ssnGroup);
          endYear = FindEndYear(ssnRecord, ssnGroup);

          ssnRecord = FindArea(area, ++pos);
        }
      }

      // Without an end year the range is unusable, so the method returns false. startYear may
      // still be non-zero at this point.
      if (endYear == 0)
        return false;

      // Makes sure startYear is not after endYear when true is returned.
      if (startYear > endYear)
      {
        int temp = startYear;
        startYear = endYear;
        endYear = temp;
      }

      return true;
    }

    /// <summary>
    /// False when Open found no file or a bad header. Callers must check this before
    /// GetSSNInformation.
    /// </summary>
    public static bool IsDatabaseAvailable
    {
      get { return _instance != null; }
    }
  }
}
