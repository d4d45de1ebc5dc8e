/*
 * Holds a fixed catalogue of banks, each with a BankType, a short id and a display name.
 * BankConstants supplies the raw strings. BankNamesMap turns them into BankName objects indexed
 * two ways, by id and by type. The static GetName methods read one shared map built when the class
 * is first used, and return null for unknown keys.
 */
using System;
using System.Collections.Generic;

namespace FenteDor.Diagnostics.Tax
{
    /// <summary>
    /// Ids and names are paired by prefix, and Initialize registers each pair with its BankType.
    /// </summary>
    public sealed class BankConstants
    {
        public const string ChaseName        = "WaveCrest";
        public const string ChaseId          = "CB";
        public const string HSBCName         = "HSBC";
        public const string HSBCId           = "HH";
        public const string RiverCityName    = "River City";
        public const string RiverCityId      = "RC";
        public const string SantaBarbaraName = "Santa Barbara";
        public const string SantaBarbaraId   = "SB";
        public const string RepublicName     = "Republic";
        public const string RepublicId       = "RB";
        public const string LibertyName      = "Liberty";
        public const string LibertyId        = "LB";
        public const string RefundAdvantageName = "Refund Advantage";
        public const string RefundAdvantageId   = "RA";
        public const string EpsName = "EPS Financial";
        public const string EpsId = "EF";
        public const string AdventName = "Advent";
        public const string AdventId   = "AB";
        public const string ThreeFundName = "3Fund";
        public const string ThreeFundId   = "WC";
        public const string FeeCollectName = "FeeCollect";
        public const string FeeCollectId   = "FC";
        public const string PayLaterName = "PayLater";
        public const string PayLaterId  =  "PL";
        public const string PayDashName = "PayDash";
        public const string PayDashId = "PD";
    }

    /// <summary>
    /// Values are fixed at construction and only readable afterwards. The internal constructor
    /// limits creation to this assembly.
    /// </summary>
    public class BankName
    {
        private BankType    _type;
        private string      _id;
        private string      _name;

        internal BankName(BankType type, string id, string name)
        {
            _type       = type;
            _id         = id;
            _name       = name;
        }

        public BankType Type
        {
            get { return _type; }
        }

        public string Id
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }
    }

    public sealed class BankNamesMap
    {
        /// <summary>
        /// Id lookups ignore case, so "cb" and "CB" find the same entry.
        /// </summary>
        private readonly Dictionary<string, BankName>   _idToName   = new Dictionary<string, BankName>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<BankType, BankName> _typeToName = new Dictionary<BankType, BankName>();
        /// <summary>
        /// Only this instance serves the static GetName methods. A BankNamesMap built with the
        /// public constructor fills its own maps, which those methods never read.
        /// </summary>
        private static readonly BankNamesMap            _instance   = new BankNamesMap();

        public BankNamesMap()
        {
            Initialize();
        }

        /// <summary>
        /// Unknown ids give null. A null id makes Dictionary.TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        public static BankName GetName(string id)
        {
            BankName bankName;
            _instance._idToName.TryGetValue(id, out bankName); 
            return bankName;
        }

        /// <summary>
        /// Types that Initialize does not register give null.
        /// </summary>
        public static BankName GetName(BankType type)
        {
            BankName bankName;
            _instance._typeToName.TryGetValue(type, out bankName);
            return bankName;
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so ids must be unique regardless of case, and
        /// so must types. A duplicate here would fail while the static instance is built.
        /// </summary>
        private void AddBank(BankType type, string id, string name)
        {
            var bank = new BankName(type, id, name);
            _idToName.Add(bank.Id, bank);
            _typeToName.Add(bank.Type, bank);
        }  

        /// <summary>
        /// Registers thirteen banks. Their order has no effect on lookups.
        /// </summary>
        private void Initialize()
        {
            AddBank(BankType.Chase,         BankConstants.ChaseId,          BankConstants.ChaseName);
            AddBank(BankType.HSBC,          BankConstants.HSBCId,           BankConstants.HSBCName);
            AddBank(BankType.Liberty,       BankConstants.LibertyId,        BankConstants.LibertyName);
            AddBank(BankType.Republic,      BankConstants.RepublicId,       BankConstants.RepublicName);
            AddBank(BankType.RiverCity,     BankConstants.RiverCityId,      BankConstants.RiverCityName);
            AddBank(BankType.SantaBarbara,  BankConstants.SantaBarbaraId,   BankConstants.SantaBarbaraName);
            AddBank(BankType.RefundAdvantage, BankConstants.RefundAdvantageId, BankConstants.RefundAdvantageName);
            AddBank(BankType.Advent,        BankConstants.AdventId,         BankConstants.AdventName);
            AddBank(BankType.ThreeFund,     BankConstants.ThreeFundId,      BankConstants.ThreeFundName);
            AddBank(BankType.EPS,           BankConstants.EpsId,            BankConstants.EpsName);
            AddBank(BankType.FeeCollect,    BankConstants.FeeCollectId,     BankConstants.FeeCollectName);
            AddBank(BankType.PayLater,      BankConstants.PayLaterId,       BankConstants.PayLaterName);
            AddBank(BankType.PayDash,       BankConstants.PayDashId,        BankConstants.PayDashName);
        }
    }
}
