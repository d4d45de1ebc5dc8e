/*
 * Defines a closed set of processing directives as shared static instances, each pairing an
 * internal Id and Name with a WebServiceComms.ProcessingDirectiveType value used on the service
 * side. The static constructor first creates the eight instances and aliases Null to Unknown, then
 * builds lookups by Id, Name and that service type. ParseId, ParseName and ParseAldenoType query
 * those lookups and return Null on a miss. Implicit int conversions go through Id and ParseId.
 * Equality, hashing and ToString rely on Name alone.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using PackageItemsTypes = Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types;
using FenteDor.Core;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types
{
    /// <summary>
    /// Declares no base class and keeps its own Id, Name, Description and service-type fields,
    /// which only the constructor sets.
    /// </summary>
    [Guid("CF1C560F-22ED-4673-A265-285C97FB3CA7")]
    [ClassInterface(ClassInterfaceType.AutoDual)][ComVisible(true)]
	public class ProcessingDirective
	{
        /// <summary>
        /// All three lookups are assigned once in the static constructor, after every instance
        /// exists, and are only read afterwards.
        /// </summary>
        private static IDictionary<int, ProcessingDirective> _lookupById;
        private static IDictionary<string, ProcessingDirective> _lookupByName;
        private static IDictionary<WebServiceComms.ProcessingDirectiveType, ProcessingDirective> _lookupByAldenoType;

        /* Private Fields
        * =================================*/
        protected int _id;
        protected string _name;
        protected string _description;
        /// <summary>
        /// Value handed to the service side; more than one instance can share it, as Unknown and
        /// DeveloperTest do.
        /// </summary>
        protected WebServiceComms.ProcessingDirectiveType _aldenoType;

        /*=================================
        * Single, hard-coded instances
        * =================================*/
        /// <summary>
        /// Single, hard-coded Unknown state (ID = 0)
        /// </summary>
        public static readonly ProcessingDirective Unknown;
        /// <summary>
        /// Single, hard-coded Null state (ID = 0)
        /// Same as Unknown.
        /// </summary>
        public static readonly ProcessingDirective Null;
        /// <summary>Single, hard-coded state for definition Live (ID = 1)</summary>
        public static readonly ProcessingDirective Live;
        /// <summary>Single, hard-coded state for definition ATSTest (ID = 2)</summary>
        public static readonly ProcessingDirective ATSTest;
        /// <summary>Single, hard-coded state for definition PATSTest (ID = 3)</summary>
        public static readonly ProcessingDirective PATSTest;
        /// <summary>Single, hard-coded state for definition BankTest (ID = 4)</summary>
        public static readonly ProcessingDirective BankTest;
        /// <summary>Single, hard-coded state for definition Training (ID = 5)</summary>
        public static readonly ProcessingDirective Training;
        /// <summary>Single, hard-coded state for definition QATest (ID = 6)</summary>
        public static readonly ProcessingDirective QATest;
        /// <summary>Single, hard-coded state for definition DeveloperTest (ID = 7)</summary>
        public static readonly ProcessingDirective DeveloperTest;

        /*=================================
        * Constructors
        * =================================*/
        protected ProcessingDirective(int id, string name, string description, WebServiceComms.ProcessingDirectiveType aldenoType)
        {
            _id = id;
            _name = name;
            _description = description;
            _aldenoType = aldenoType;
        }

        /// <summary>
        /// Static initializer to initialize all unique instances 
        /// and the lookups that completely define this type.
        /// </summary>
        static ProcessingDirective()
        {
            // Unknown carries DeveloperTest as its service type, the same value as the
            // DeveloperTest instance below, so reading Unknown.AldenoType yields DeveloperTest.
            // The service-type lookup therefore sees two instances for one key, and which one
            // ParseAldenoType(DeveloperTest) returns depends on the lookup generator.
            Unknown = new ProcessingDirective(0, "Unknown", "Invalid or Unknown Type", WebServiceComms.ProcessingDirectiveType.DeveloperTest);
            // Null is the same object as Unknown, so failed parses return Unknown and compare
            // equal to it.
            Null = Unknown;
            Live = new ProcessingDirective(1, "Live", "", WebServiceComms.ProcessingDirectiveType.Live);
            ATSTest = new ProcessingDirective(2, "ATSTest", "", WebServiceComms.ProcessingDirectiveType.ATSTest);
            PATSTest = new ProcessingDirective(3, "PATSTest", "", WebServiceComms.ProcessingDirectiveType.PATSTest);
            BankTest = new ProcessingDirective(4, "BankTest", "", WebServiceComms.ProcessingDirectiveType.BankTest);
            Training = new ProcessingDirective(5, "Training", "", WebServiceComms.ProcessingDirectiveType.Training);
            QATest = new ProcessingDirective(6, "QATest", "", WebServiceComms.ProcessingDirectiveType.QATest);
            DeveloperTest = new ProcessingDirective(7, "DeveloperTest", "", WebServiceComms.ProcessingDirectiveType.DeveloperTest);

            _lookupById = FenteDor.Core.StaticFieldLookupGenerator.CreateLookup(delegate(ProcessingDirective p) { return p.Id; });
            // Name keys compare ordinally, so ParseName("live") returns Null while
            // ParseName("Live") returns Live.
            _lookupByName = FenteDor.Core.StaticFieldLookupGenerator.CreateLookup(delegate(ProcessingDirective p) { return p.Name; }, StringComparer.Ordinal);
            _lookupByAldenoType = FenteDor.Core.StaticFieldLookupGenerator.CreateLookup(delegate(ProcessingDirective p) { return p.AldenoType; });
        }

        /*=================================
        * Properties
        * =================================*/
        public int Id
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string Description
        {
            get { return _description; }
        }

        public WebServiceComms.ProcessingDirectiveType AldenoType
        {
            get { return _aldenoType; }
        }

        /// <summary>
        /// Exposes the Id lookup field itself, so callers read the same dictionary the parse
        /// methods use.
        /// </summary>
        public static IDictionary<int, ProcessingDirective> LookupById { get { return _lookupById; } }

        /*=================================
        * Static Methods
        * =================================*/
        public static ProcessingDirective ParseId(int idValue)
        {
            ProcessingDirective item;
            if (_lookupById.TryGetValue(idValue, out item))
                return item;
            // Ids outside 0 to 7 fall back to Null; for example ParseId(6) gives QATest and
            // ParseId(8) gives Unknown.
            return Null;
        }

        public static ProcessingDirective ParseName(string name)
        {
            ProcessingDirective item;
            if (_lookupByName.TryGetValue(name, out item))
                return item;
            return Null;
        }

        /// <summary>
        /// Maps a service type back to an instance; for example ParseAldenoType(Training) gives
        /// Training, and a value with no entry gives Null.
        /// </summary>
        public static ProcessingDirective ParseAldenoType(WebServiceComms.ProcessingDirectiveType type)
        {
            ProcessingDirective item;
            if (_lookupByAldenoType.TryGetValue(type, out item))
                return item;
            return Null;
        }

        /// <summary>
        /// Reads Id from the argument, so the argument must not be null.
        /// </summary>
        public static implicit operator int(ProcessingDirective type)
        {
            return type.Id;
        }

        /// <summary>
        /// Any int converts without throwing: ProcessingDirective d = 1 yields Live, while 42
        /// yields Null.
        /// </summary>
        public static implicit operator ProcessingDirective(int id)
        {
            return ProcessingDirective.ParseId(id);
        }

        /*=================================
        * Equality Conditions
        * =================================*/
        public static bool operator ==(ProcessingDirective x, ProcessingDirective y)
        {
            // Casting to object keeps the null checks on reference comparison instead of calling
            // this operator again.
            object xo = x, yo = y;
            if (xo == null && yo == null)
                return true;
            if (xo == null && yo != null)
                return false;
            if (xo != null && yo == null)
                return false;

            // Instances are equal when their Names match exactly, whatever their Ids or service
            // types; Equals and != follow the same rule.
            return x.Name == y.Name;
        }

        public static bool operator !=(ProcessingDirective x, ProcessingDirective y)
        {
            return !(x == y);
        }

        public override bool Equals(object obj)
        {
            return (obj is ProcessingDirective && this == (ProcessingDirective)obj);
        }

        /// <summary>
        /// Hashes _name to agree with the Name-based equality; every instance created here has a
        /// non-null name.
        /// </summary>
        public override int GetHashCode()
        {
            return _name.GetHashCode();
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
