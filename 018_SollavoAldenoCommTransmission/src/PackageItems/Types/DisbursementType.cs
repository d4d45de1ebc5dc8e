using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Sollavo.Aldeno.Core.DataModel;
using Sollavo.Aldeno.TransmissionUtils;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission.PackageItems.Types
{
    /// <summary>
    /// Type enumeration class for disbursement types.
    /// </summary>
    [ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("ADD13E0E-C8A6-43fd-B762-96D11272FB43")]
	public class DisbursementType
    {
        #region Identifier Type Casting
        /// <summary>
        /// implicit cast to type int
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static implicit operator int(DisbursementType type)
        {
            // A null reference here throws NullReferenceException; use Unknown for an absent
            // value.
            return type.Id;
        }

        /// <summary>
        /// implicit cast to type DisbursementType
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static implicit operator DisbursementType(int id)
        {
            // Unmatched ids become Unknown rather than null, so (DisbursementType)42 converts back
            // to 0.
            return ParseId(id);
        }
        #endregion

        #region Constants
        /// <summary>
        /// Static instances of the various disbursement types
        /// </summary>

        public static readonly DisbursementType Unknown = new DisbursementType(0, "Unknown", "Invalid or Unknown Type", DisbursementClassType.ID_NONE);
		/// <summary>
		/// Null is the Unknown instance itself, and every failed parse returns it.
		/// </summary>
		public static readonly DisbursementType Null = Unknown;
		/// <summary>
		/// Ids, names and AldenoType values are lookup keys, so each new type needs its own value for
		/// each of them.
		/// </summary>
		public static readonly DisbursementType DirectDeposit = new DisbursementType(1, "DirectDeposit", "Direct Deposit", DisbursementClassType.ID_DIRECT_DEPOSIT);
		public static readonly DisbursementType IRSCheck = new DisbursementType(2, "IRSCheck", "IRS Check", DisbursementClassType.ID_IRS_CHECK);
		public static readonly DisbursementType ACHDebit = new DisbursementType(3, "ACHDebit", "ACH Debit", DisbursementClassType.ID_ACH_DEBIT);
		public static readonly DisbursementType BalanceDue = new DisbursementType(4, "BalanceDue", "Balance Due", DisbursementClassType.ID_BALANCE_DUE);
		public static readonly DisbursementType BankProduct = new DisbursementType(5, "BankProduct", "Bank Product", DisbursementClassType.ID_BANK_PRODUCT);
		/// <summary>
		/// None is a separate entry with Id 6 and Name "None", so it does not compare equal to
		/// Unknown even though both carry ID_NONE.
		/// </summary>
		public static readonly DisbursementType None = new DisbursementType(6, "None", "None", DisbursementClassType.ID_NONE);
        #endregion
        #region Object Lookup By 
        /// <summary>
        /// Maintains dictionary of all instances of this class
        /// </summary>
        private static IDictionary<int, DisbursementType> _lookupById = StaticFieldLookupGenerator.CreateLookup<int, DisbursementType>(delegate(DisbursementType p) { return p.Id; });

        /// <summary>
        /// All callers share this single id table.
        /// </summary>
        public static IDictionary<int, DisbursementType> LookupById
        {
            get { return _lookupById; }
        }

        /// <summary>
        /// Maintains dictionary of all instances of this class
        /// </summary>
        private static IDictionary<string, DisbursementType> _lookupByName = StaticFieldLookupGenerator.CreateLookup<string, DisbursementType>(delegate(DisbursementType p) { return p.Name; }, StringComparer.Ordinal);
        /// <summary>
        /// The lookups are built from the static instances above, so they must stay below those
        /// declarations.
        /// </summary>
        private static IDictionary<DisbursementClassType, DisbursementType> _lookupByAldenoType = StaticFieldLookupGenerator.CreateLookup<DisbursementClassType, DisbursementType>(delegate(DisbursementType p) { return p.AldenoType; });
        #endregion

        #region Data Members
        /// <summary>
        /// Numeric indentifier
        /// </summary>
        protected int _id;
        
        /// <summary>
        /// Textural identifier, normally used for UI.
        /// </summary>
        protected string _name;

        /// <summary>
        /// Description of the type, do not use for UI.  Suitable for debugging.
        /// </summary>
        protected string _description;

        /// <summary>
        /// This holds the service-side disbursement value that ParseAldenoType maps back from.
        /// </summary>
        protected DisbursementClassType _aldenoType;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates instance of Type establishing its members.
        /// </summary>
        /// <param name="id">numeric id value</param>
        /// <param name="name">Textural id value</param>
        /// <param name="description">Description of the type</param>
        /// <param name="aldenoType">representation of the type as a web service value</param>
        protected DisbursementType(int id, string name, string description, DisbursementClassType aldenoType)
        {
            // Instances are built only by the static fields above, and nothing changes them
            // afterwards.
            _id = id;
            _name = name;
            _description = description;
            _aldenoType = aldenoType;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Numeric indentifier
        /// </summary>
        public int Id { get { return _id; } }
        /// <summary>
        /// Textural identifier, normally used for UI.
        /// </summary>
        public string Name { get { return _name; } }
        /// <summary>
        /// Description of the type, do not use for UI.  Suitable for debugging.
        /// </summary>
        public string Description { get { return _description; } }

        /// <summary>
        /// This is the key that ParseAldenoType looks up.
        /// </summary>
        public DisbursementClassType AldenoType { get { return _aldenoType; } }
        #endregion

        #region ParseMethods and Implicit Conversions
        /// <summary>
        /// indicates asked for type cannot be confirmed.
        /// </summary>
        /// <param name="idValue"></param>
        /// <returns></returns>
        public static DisbursementType ParseId(int idValue)
        {
            DisbursementType p;
            // Undefined ids give Unknown instead of null.
            if (_lookupById.TryGetValue(idValue, out p))
            {
                return p;
            }
            else
            {
                return Null;
            }
        }
        /// <summary>
        /// indicates asked for type cannot be confirmed.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static DisbursementType ParseName(string name)
        {
            DisbursementType p;
            // Matching is ordinal and case sensitive, so "directdeposit" does not match
            // DirectDeposit.
            if (_lookupByName.TryGetValue(name, out p))
            {
                return p;
            }
            else
            {
                return Null;
            }
        }
        /// <summary>
        /// This maps a service value back to its catalog entry, or to Unknown when none matches.
        /// </summary>
        public static DisbursementType ParseAldenoType(DisbursementClassType type)
        {
            DisbursementType p;
            if (_lookupByAldenoType.TryGetValue(type, out p))
            {
                return p;
            }
            else
            {
                return Null;
            }
        }
        #endregion
        #region Operators/Overrides

        /// <summary>
        /// Equality operator support
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator ==(DisbursementType x, DisbursementType y)
        {
             // The casts to object keep these null tests from calling this operator again.
             if (((object)x == null) && ((object)y == null))
            {
                return true;
            }
            else if (((object)x == null) && ((object)y != null))
            {
                return false;
            }
            else if (((object)x != null) && ((object)y == null))
            {
                return false;
            }
            else
            {
                // Equality goes by Name only, so the ordinal Name string decides identity.
                return x.Name == y.Name;
            }
        }
        /// <summary>
        /// Not-equality operator support
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator !=(DisbursementType x, DisbursementType y)
        {
            return !(x == y);
        }
        /// <summary>
        /// Equality override support
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public override bool Equals(Object o)
        {
            // Objects of any other type, and null, are never equal.
            return (o is DisbursementType) && this == ((DisbursementType)o);
        }

        /// <summary>
        /// Hashcode override to support Equals function.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash is based on Name to stay consistent with the Name-based equality.
            return _name.GetHashCode();
        }
        /// <summary>
        /// ToString override support
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The result round-trips through ParseName.
            return Name;
        }
        #endregion
    }
}
