using Sollavo.Aldeno.Config.EfileEnumerations;
using Sollavo.Aldeno.TransmissionUtils;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DataModelUtilities = Sollavo.Aldeno.Core.DataModel.DataModelUtilities;
using StringConverter = Sollavo.Aldeno.Config.EfileEnumerations.StringConverter;

namespace Sollavo.Aldeno.Comm.Transmission
{
    /// <summary>
    /// DataStore / Processing Directive Features
    /// </summary>
    [Guid("CF1C560F-22ED-4673-A265-285C97FB3CA7")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ProcessingDirective
    {

        private static IDictionary<int, ProcessingDirective> _lookupById;
        private static IDictionary<string, ProcessingDirective> _lookupByName;
        private static IDictionary<WebServiceComms.ProcessingDirectiveType, ProcessingDirective> _lookupByAldenoType;

        #region Protected Members

        /// <summary>
        /// Local identity
        /// </summary>
        protected int _id;
        /// <summary>
        /// name
        /// </summary>
        protected string _name;
        /// <summary>
        /// descriptive information
        /// </summary>
        protected string _description;
        /// <summary>
        /// WebServiceComms enum
        /// </summary>
        protected WebServiceComms.ProcessingDirectiveType _aldenoType;

        #endregion

        #region Public Const Singletons

        /// <summary>
        /// ProcessingDirectiveType
        /// </summary>
        public static readonly ProcessingDirective Unknown;

        /// <summary>
        /// Invalid or Unknown Type
        /// </summary>
        public static readonly ProcessingDirective Null;

        /// <summary>
        /// Live
        /// </summary>
        public static readonly ProcessingDirective Live;

        /// <summary>
        /// ATS Test
        /// </summary>
        public static readonly ProcessingDirective ATSTest;

        /// <summary>
        /// Production ATS Test
        /// </summary>
        public static readonly ProcessingDirective PATSTest;

        #endregion

        #region Contructors

        /// <summary>
        /// Protected: Must be used through defined static types.
        /// </summary>
        protected ProcessingDirective(int id, string name, string description, WebServiceComms.ProcessingDirectiveType aldenoType)
        {
            // set fields
            _id = id;
            _name = name;
            _description = description;
            _aldenoType = aldenoType;
        }// constructor

        /// <summary>
        /// Bank test
        /// </summary>
        public static readonly ProcessingDirective BankTest;

        /// <summary>
        /// Training
        /// </summary>
        public static readonly ProcessingDirective Training;

        /// <summary>
        /// QATest
        /// </summary>
        public static readonly ProcessingDirective QATest;

        /// <summary>
        /// Developer Test
        /// </summary>
        public static readonly ProcessingDirective DeveloperTest;

        /// <summary>
        /// Static constructor initializes the singletons
        /// </summary>
        static ProcessingDirective()
        {
            // Unknown maps to the DeveloperTest ALDENO type, the same type DeveloperTest itself uses.
            // The AldenoType lookup therefore holds two values for one key.
            Unknown = new ProcessingDirective(
                0,
                "Unknown",
                "Invalid or Unknown Type",
                WebServiceComms.ProcessingDirectiveType.DeveloperTest);

            // Null is the same instance as Unknown, so unrecognised ids, names and ALDENO types all
            // return this value.
            Null = Unknown;

            Live = new ProcessingDirective(
                1,
                "Live",
                "",
                WebServiceComms.ProcessingDirectiveType.Live);

            ATSTest = new ProcessingDirective(
                2,
                "ATSTest",
                "",
                WebServiceComms.ProcessingDirectiveType.ATSTest);

            PATSTest = new ProcessingDirective(
                3,
                "PATSTest",
                "",
                WebServiceComms.ProcessingDirectiveType.PATSTest);

            BankTest = new ProcessingDirective(
                4,
                "BankTest",
                "",
                 WebServiceComms.ProcessingDirectiveType.BankTest);

            Training = new ProcessingDirective(
                5,
                "Training",
                "",
                WebServiceComms.ProcessingDirectiveType.Training);

            QATest = new ProcessingDirective(
                6,
                "QATest",
                "",
                WebServiceComms.ProcessingDirectiveType.QATest);

            DeveloperTest = new ProcessingDirective(
                7,
                "DeveloperTest",
                "",
                WebServiceComms.ProcessingDirectiveType.DeveloperTest);

            // The lookups are built after all singletons are set, including BankTest, Training,
            // QATest and DeveloperTest, which are declared below the instance constructor. Moving
            // these calls earlier would leave those values out.
            _lookupById = StaticFieldLookupGenerator.CreateLookup<int, ProcessingDirective>(p => p.Id);
            _lookupByName = StaticFieldLookupGenerator.CreateLookup<string, ProcessingDirective>(p => p.Name,
                                                                                          StringComparer.Ordinal);
            // Because Unknown and DeveloperTest share an ALDENO type, which one
            // ParseAldenoType(DeveloperTest) returns depends on how the generator resolves the
            // duplicate.
            _lookupByAldenoType = StaticFieldLookupGenerator.CreateLookup<WebServiceComms.ProcessingDirectiveType, ProcessingDirective>(p => p.AldenoType);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Local identity
        /// </summary>
        public int Id
        {
            get { return _id; }
        }
        /// <summary>
        /// name
        /// </summary>
        public string Name
        {
            get { return _name; }
        }
        /// <summary>
        /// descriptive information
        /// </summary>
        public string Description
        {
            get { return _description; }
        }
        /// <summary>
        /// Processing directive type defined by ALDENO
        /// </summary>
        public WebServiceComms.ProcessingDirectiveType AldenoType
        {
            get { return _aldenoType; }
        }
        #endregion

        /// <summary>
        /// Returns the dictionary that supports the ProcessingDirective lookup parseId method
        /// </summary>
        public static IDictionary<int, ProcessingDirective> LookupById
        {
            get { return _lookupById; }
        }

        /// <summary>
        /// Returns the ProcessingDirective for the specified int.  The value Null is returned for unknown values.
        /// </summary>
        public static ProcessingDirective ParseId(int idValue)
        {
            ProcessingDirective type;
            if (_lookupById.TryGetValue(idValue, out type))
                return type;

            return Null;
        }

        /// <summary>
        /// Returns the ProcessingDirective for the specified string or value Null for unknown values.
        /// </summary>
        public static ProcessingDirective ParseName(string name)
        {
            ProcessingDirective type;
            if (_lookupByName.TryGetValue(name, out type))
                return type;

            return Null;
        }

        /// <summary>
        /// Converts from the web service enum back to the local singleton. Enum values with no
        /// entry return Null.
        /// </summary>
        public static ProcessingDirective ParseAldenoType(WebServiceComms.ProcessingDirectiveType type)
        {
            ProcessingDirective type2;
            if (_lookupByAldenoType.TryGetValue(type, out type2))
                return type2;

            return Null;
        }

        /// <summary>
        /// A null ProcessingDirective throws here because Id is read from it.
        /// </summary>
        public static implicit operator int(ProcessingDirective type)
        {
            return type.Id;
        } //implicit operator int

        /// <summary>
        /// An int with no entry, for example 8, converts to Null instead of throwing.
        /// </summary>
        public static implicit operator ProcessingDirective(int id)
        {
            return ParseId(id);
        } //implicit operator ProcessingDirective

        /// <summary>
        /// Equality operator
        /// </summary>
        public static bool operator ==(ProcessingDirective x, ProcessingDirective y)
        {
            if ((object)x == null && (object)y == null)
                return true;
            if ((object)x == null && (object)y != null)
                return false;
            if ((object)x != null && (object)y == null)
                return false;

            // Equality compares Name only. Unknown and DeveloperTest have different names, so they
            // are not equal even though they share an ALDENO type.
            return x.Name == y.Name;
        }

        /// <summary>
        /// Inequality operator
        /// </summary>
        public static bool operator !=(ProcessingDirective x, ProcessingDirective y)
        {
            return !(x == y);
        }

        public override bool Equals(object obj)
        {
            return obj is ProcessingDirective ? (this == (ProcessingDirective)obj) : false;
        }

        public override int GetHashCode()
        {
            // The hash uses the same name field as equality, keeping hashing consistent with ==.
            return _name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }//class ProcessingDirective
}
