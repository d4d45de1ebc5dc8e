using System;
using System.Collections;
using System.Globalization;

namespace FenteDor.Diagnostics.Tax
{
    /// <summary>
    /// Contains bank name.
    /// </summary>
    public class BankName
    {
        #region Constructors
        /// <summary>
        /// Internal, so only BankNamesMap builds bank entries; values never change after
        /// construction.
        /// </summary>
        internal BankName( BankType type, string id, string name)
        {
            _type = type;
            _id   = id;
            _name = name;
        }
        #endregion

        #region Properties
        public BankType Type
        {
            get
            {
                return _type;
            }
        }

        public string Id
        {
            get
            {
                return _id;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }
        #endregion

        #region Private memebers
        private BankType _type;
        private string _id;
        private string _name;
        #endregion
    }
    /// <summary>BankConstants contains common constants used with BankName
    /// objects such as bank names and abbreviations.</summary>
    public sealed class BankConstants
    {
        /// <summary>Name - Chase</summary>
        public const string ChaseName = "Chase";
        /// <summary>Abbreviation - CB</summary>
        public const string ChaseId = "CB";
        /// <summary>Name - HSBC</summary>
        public const string HSBCName = "HSBC";
        /// <summary>Abbreviation - HH</summary>
        public const string HSBCId = "HH";
        /// <summary>Name - River City</summary>
        public const string RiverCityName = "River City";
        /// <summary>Abbreviation - RC</summary>
        public const string RiverCityId = "RC";
        /// <summary>Name - Santa Barbara</summary>
        public const string SantaBarbaraName = "Santa Barbara";
        /// <summary>Abbreviation - SB</summary>
        public const string SantaBarbaraId = "SB";
        /// <summary>Name - Republic</summary>
        public const string RepublicName = "Republic";
        /// <summary>Abbreviation - RB</summary>
        public const string RepublicId = "RB";
        /// <summary>Name - Liberty</summary>
        public const string LibertyName = "Liberty";
        /// <summary>Abbreviation - LB</summary>
        public const string LibertyId = "LB";
    }

    /// <summary> BankNamesMap contains BankName objects for known Delegate Banks.</summary>
    public sealed class BankNamesMap
    {
        #region Constructors
        /// <summary>
        /// Public, but every lookup goes through the static instance, so any other instance is
        /// filled and then never read.
        /// </summary>
        public BankNamesMap()
        {
            Initialize();
        }
        #endregion

        #region Public memebers
        /// <summary>Retrieves a BankName using the unique bank ID rather than Bank Name.</summary>
        /// <param name="id">Unique bank ID for requested bank name object.</param>
        /// <returns>BankName for provided unique bank ID.</returns>
        static public BankName GetName( string id )
        {
            // Ids match case-insensitively in the culture current when the map was built ("cb"
            // finds Chase); an unknown id returns null, and a null id throws.
            return _instance._idToName[id] as BankName;
        }

        /// <summary>Retrieves a BankName using the bank type.</summary>
        /// <param name="type">Bank type for requested bank name object.</param>
        /// <returns>BankName for provided bank type.</returns>
        static public BankName GetName( BankType type )
        {
            // An enum value that was never added returns null instead of throwing.
            return _instance._typeToName[type] as BankName;
        }
        #endregion

        #region Private memebers
        /// <summary>
        /// Hashtable.Add throws on a duplicate key, so each id and each bank type may be registered
        /// only once.
        /// </summary>
        private void AddBank( BankType type, string id, string name )
        {
            BankName bankName = new BankName( type, id, name );
            _idToName.Add( bankName.Id, bankName );
            _typeToName.Add( bankName.Type, bankName );
        }

        /// <summary>
        /// Runs while the static instance is created; an exception here leaves the type unusable
        /// for the whole AppDomain.
        /// </summary>
        private void Initialize()
        {
            AddBank( BankType.Chase, BankConstants.ChaseId, BankConstants.ChaseName );
            AddBank( BankType.HSBC, BankConstants.HSBCId, BankConstants.HSBCName );
            AddBank( BankType.Liberty, BankConstants.LibertyId, BankConstants.LibertyName );
            AddBank( BankType.Republic, BankConstants.RepublicId, BankConstants.RepublicName );
            AddBank( BankType.RiverCity, BankConstants.RiverCityId, BankConstants.RiverCityName );
            AddBank( BankType.SantaBarbara, BankConstants.SantaBarbaraId, BankConstants.SantaBarbaraName );
        }

        static readonly BankNamesMap _instance = new BankNamesMap();

        /// <summary>
        /// The culture is fixed when the static instance is created and does not follow later
        /// culture changes.
        /// </summary>
        private Hashtable _idToName = new Hashtable( new CaseInsensitiveHashCodeProvider( CultureInfo.CurrentCulture ),
                                                     new CaseInsensitiveComparer( CultureInfo.CurrentCulture ) );
        /// <summary>
        /// Its keys are BankType values, so the case-insensitive provider compares them like
        /// ordinary values.
        /// </summary>
        private Hashtable _typeToName = new Hashtable( new CaseInsensitiveHashCodeProvider( CultureInfo.CurrentCulture ),
                                                       new CaseInsensitiveComparer( CultureInfo.CurrentCulture ) );
        #endregion
    }
} // FenteDor.Diagnostics.Tax
