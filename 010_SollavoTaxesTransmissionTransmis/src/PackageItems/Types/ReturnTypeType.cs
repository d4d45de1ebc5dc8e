/*
 * Defines a fixed set of return types as static instances, each with an id, a name, a description
 * and a ReturnTypeClassType, and exposes them to COM. The static constructor indexes the set three
 * ways. ParseId, ParseName and ParseAldenoType search those indexes and return Unknown (id 0) on a
 * miss, not null. Instances convert implicitly to and from int through Id and ParseId, and both
 * equality and hashing use Name only.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FenteDor.Core;
using WebServiceComms;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types
{
	[Guid("15B07940-A627-4D4C-9DEA-5ABDC3225F07")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	// ReSharper disable InconsistentNaming
	[ComVisible(true)]
	public class ReturnTypeType
	{
		public int Id { get { return _id; } }
		public string Name { get { return _name; } }
		public string Description { get { return _description; } }
		public ReturnTypeClassType AldenoType { get { return _aldenoType; } }

		/// <summary>
		/// Returns the same dictionary that ParseId searches.
		/// </summary>
		public static IDictionary<int, ReturnTypeType> LookupById
		{
			get { return _lookupById; }
		}

		public static ReturnTypeType ParseId(int idValue)
		{
			ReturnTypeType result;
			if (_lookupById.TryGetValue(idValue, out result)) return result;
			return Null;
		}

		public static ReturnTypeType ParseName(string name)
		{
			ReturnTypeType result;
			if (_lookupByName.TryGetValue(name, out result)) return result;
			return Null;
		}

		public static ReturnTypeType ParseAldenoType(ReturnTypeClassType type)
		{
			ReturnTypeType result;
			if (_lookupByAldenoType.TryGetValue(type, out result)) return result;
			return Null;
		}

		/// <summary>
		/// Reads Id from the instance, so converting a null reference throws
		/// NullReferenceException.
		/// </summary>
		public static implicit operator int(ReturnTypeType type)
		{
			return type.Id;
		}

		/// <summary>
		/// Any id that is not listed maps to Unknown: (ReturnTypeType)7 gives Unknown, which
		/// converts back to 0, not 7.
		/// </summary>
		public static implicit operator ReturnTypeType(int id)
		{
			return ParseId(id);
		}

		public static bool operator ==(ReturnTypeType x, ReturnTypeType y)
		{
			// Casting to object makes the null checks compare references; writing x == null
			// directly would call this operator again and recurse without end.
			object oX = x;
			object oY = y;

			if ((oX == null) && (oY == null))
				return true;
			if ((oX == null) && (oY != null))
				return false;
			if ((oX != null) && (oY == null))
				return false;

			// Only names decide equality, so two instances with the same Name are equal even if
			// their ids differ.
			return x.Name == y.Name;
		}

		public static bool operator !=(ReturnTypeType x, ReturnTypeType y)
		{
			return !(x == y);
		}

		public override bool Equals(object obj)
		{
			return (obj is ReturnTypeType) && (this == (ReturnTypeType)obj);
		}

		public override int GetHashCode()
		{
			// Hashes _name so that it agrees with ==, which compares Name; equal instances
			// therefore hash alike.
			return _name.GetHashCode();
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// The constructor is protected, so only this class and its subclasses can create values.
		/// </summary>
		protected ReturnTypeType(int id, string name, string description, ReturnTypeClassType aldenoType)
		{
			_id = id;
			_name = name;
			_description = description;
			_aldenoType = aldenoType;
		}

		static ReturnTypeType()
		{
			// C# runs all static field initializers before this body, so every instance below
			// already exists when the lookups are built. Names are keyed with
			// StringComparer.Ordinal, so "Unknown" and "UNKNOWN" are separate keys.
			_lookupById = StaticFieldLookupGenerator.CreateLookup<int, ReturnTypeType>(p => p.Id);
			_lookupByName = StaticFieldLookupGenerator.CreateLookup<string, ReturnTypeType>(p => p.Name, StringComparer.Ordinal);
			_lookupByAldenoType = StaticFieldLookupGenerator.CreateLookup<ReturnTypeClassType, ReturnTypeType>(p => p.AldenoType);
		}

		protected int _id;
		protected string _name;
		protected string _description;
		protected ReturnTypeClassType _aldenoType;

		private static IDictionary<int, ReturnTypeType> _lookupById;
		private static IDictionary<string, ReturnTypeType> _lookupByName;
		private static IDictionary<ReturnTypeClassType, ReturnTypeType> _lookupByAldenoType;

		/// <summary>
		/// Id 0 is reserved for failed lookups. Its AldenoType is BankApp, so mapping Unknown back to
		/// an AldenoType gives BankApp.
		/// </summary>
		public static readonly ReturnTypeType Unknown = new ReturnTypeType(0, "Unknown", "Invalid or Unknown Type", ReturnTypeClassType.BankApp);
		/// <summary>
		/// This is the same instance as Unknown, not a null reference, and it is what the Parse
		/// methods return on a miss.
		/// </summary>
		public static readonly ReturnTypeType Null = Unknown;
		public static readonly ReturnTypeType BankApp = new ReturnTypeType(15, "BankApp", "Bank App", ReturnTypeClassType.BankApp);
		public static readonly ReturnTypeType Corporate = new ReturnTypeType(2, "Corporate", "Corporate", ReturnTypeClassType.Corporate);
		public static readonly ReturnTypeType EmployeeBenefit = new ReturnTypeType(16, "EmployeeBenefit", "Employee Benefit", ReturnTypeClassType.EmployeeBenefit);
		public static readonly ReturnTypeType Fiduciary = new ReturnTypeType(12, "Fiduciary", "Fiduciary", ReturnTypeClassType.Fiduciary);
		public static readonly ReturnTypeType Individual = new ReturnTypeType(1, "Individual", "Individual", ReturnTypeClassType.Individual);
		public static readonly ReturnTypeType InformationReturns = new ReturnTypeType(5, "InformationReturns", "Information Returns", ReturnTypeClassType.InformationReturns);
		public static readonly ReturnTypeType NonProfit = new ReturnTypeType(4, "NonProfit", "Non Profit", ReturnTypeClassType.NonProfit);
		public static readonly ReturnTypeType Partnership = new ReturnTypeType(3, "Partnership", "Partnership", ReturnTypeClassType.Partnership);
		public static readonly ReturnTypeType Payroll = new ReturnTypeType(8, "Payroll", "Payroll", ReturnTypeClassType.Payroll);
		public static readonly ReturnTypeType SCORP = new ReturnTypeType(13, "SCORP", "SCORP", ReturnTypeClassType.SCORP);
		/// <summary>
		/// This is separate from Unknown above: it has id 11 and its own AldenoType, and under the
		/// ordinal comparer its name does not match "Unknown".
		/// </summary>
		public static readonly ReturnTypeType UNKNOWN = new ReturnTypeType(11, "UNKNOWN", "UNKNOWN", ReturnTypeClassType.UNKNOWN);
		public static readonly ReturnTypeType Privilege = new ReturnTypeType(17, "Privilege", "Privilege", ReturnTypeClassType.Privilege);
		public static readonly ReturnTypeType Unincorporated = new ReturnTypeType(18, "Unincorporated", "Unincorporated", ReturnTypeClassType.Unincorporated);
		public static readonly ReturnTypeType NonResident = new ReturnTypeType(19, "NonResident", "NonResident", ReturnTypeClassType.NonResident);
		public static readonly ReturnTypeType CorpFeeReport = new ReturnTypeType(20, "CorpFeeReport", "CorpFeeReport", ReturnTypeClassType.CorpFeeReport);
		public static readonly ReturnTypeType OtherBusiness = new ReturnTypeType(21, "OtherBusiness", "OtherBusiness", ReturnTypeClassType.OtherBusiness);
	}
	// ReSharper restore InconsistentNaming
}
