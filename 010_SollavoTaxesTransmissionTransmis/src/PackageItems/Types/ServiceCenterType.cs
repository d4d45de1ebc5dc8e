/*
 * Defines a fixed set of service centers as static instances and exposes them to COM. Each
 * instance carries an id, a display name, a description and a ServiceCenterClassType. The static
 * constructor builds three indexes over the set, and the three Parse methods search them; when a
 * lookup fails, they return the shared Unknown instance with id 0. Implicit conversions go both
 * ways between an instance and an int through Id and ParseId. Equality, Equals and GetHashCode all
 * depend on Name alone.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FenteDor.Core;
using WebServiceComms;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types
{
	[Guid("EE3D4D6A-6D70-44C8-85E1-AD20D308A1B7")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	// ReSharper disable InconsistentNaming
	[ComVisible(true)]
	public class ServiceCenterType
	{
		public int Id { get { return _id; } }
		public string Name { get { return _name; } }
		public string Description { get { return _description; } }
		public ServiceCenterClassType AldenoType { get { return _aldenoType; } }

		public static IDictionary<int, ServiceCenterType> LookupById
		{
			get { return _lookupById; }
		}

		/// <summary>
		/// For example, ParseId(16) finds nothing, since the listed ids run from 0 to 15, and
		/// returns Unknown.
		/// </summary>
		public static ServiceCenterType ParseId(int idValue)
		{
			ServiceCenterType result;
			if (_lookupById.TryGetValue(idValue, out result)) return result;
			return Null;
		}

		public static ServiceCenterType ParseName(string name)
		{
			ServiceCenterType result;
			// Names match exactly and case-sensitively: "KansasCity" finds the Kansas City entry,
			// while its description "Kansas City" or "kansascity" returns Unknown.
			if (_lookupByName.TryGetValue(name, out result)) return result;
			return Null;
		}

		public static ServiceCenterType ParseAldenoType(ServiceCenterClassType type)
		{
			ServiceCenterType result;
			if (_lookupByAldenoType.TryGetValue(type, out result)) return result;
			return Null;
		}

		public static implicit operator int(ServiceCenterType type)
		{
			// Reads Id from the instance, so converting a null reference throws
			// NullReferenceException.
			return type.Id;
		}

		public static implicit operator ServiceCenterType(int id)
		{
			// Any id that is not listed converts to Unknown, so the value comes back as 0 when
			// converted to int again.
			return ParseId(id);
		}

		public static bool operator ==(ServiceCenterType x, ServiceCenterType y)
		{
			// The object casts force reference comparison in the null checks; using == on the
			// typed values would call this operator again.
			object oX = x;
			object oY = y;

			if ((oX == null) && (oY == null))
				return true;
			if ((oX == null) && (oY != null))
				return false;
			if ((oX != null) && (oY == null))
				return false;

			// Ids and class types are not compared; two instances with the same Name are equal.
			return x.Name == y.Name;
		}

		public static bool operator !=(ServiceCenterType x, ServiceCenterType y)
		{
			return !(x == y);
		}

		public override bool Equals(object obj)
		{
			return (obj is ServiceCenterType) && (this == (ServiceCenterType)obj);
		}

		public override int GetHashCode()
		{
			// Hashes _name, matching the Name-based ==, so instances that compare equal also share
			// a hash code.
			return _name.GetHashCode();
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// The constructor is protected, so only this class and its subclasses can add values.
		/// </summary>
		protected ServiceCenterType(int id, string name, string description, ServiceCenterClassType aldenoType)
		{
			_id = id;
			_name = name;
			_description = description;
			_aldenoType = aldenoType;
		}

		static ServiceCenterType()
		{
			// All static field initializers below run before this body, so the indexes see every
			// instance; names are keyed with an ordinal comparer.
			_lookupById = StaticFieldLookupGenerator.CreateLookup<int, ServiceCenterType>(p => p.Id);
			_lookupByName = StaticFieldLookupGenerator.CreateLookup<string, ServiceCenterType>(p => p.Name, StringComparer.Ordinal);
			_lookupByAldenoType = StaticFieldLookupGenerator.CreateLookup<ServiceCenterClassType, ServiceCenterType>(p => p.AldenoType);
		}

		protected int _id;
		protected string _name;
		protected string _description;
		protected ServiceCenterClassType _aldenoType;

		private static IDictionary<int, ServiceCenterType> _lookupById;
		private static IDictionary<string, ServiceCenterType> _lookupByName;
		private static IDictionary<ServiceCenterClassType, ServiceCenterType> _lookupByAldenoType;

		/// <summary>
		/// Id 0 is the fallback returned by the Parse methods. Its AldenoType is Andover, the same as
		/// the Andover entry.
		/// </summary>
		public static readonly ServiceCenterType Unknown = new ServiceCenterType(0, "Unknown", "Invalid or Unknown Type", ServiceCenterClassType.Andover);
		/// <summary>
		/// This is the same object as Unknown, not a null reference; the Parse methods return it
		/// when a lookup fails.
		/// </summary>
		public static readonly ServiceCenterType Null = Unknown;
		public static readonly ServiceCenterType Andover = new ServiceCenterType(1, "Andover", "Andover", ServiceCenterClassType.Andover);
		public static readonly ServiceCenterType KansasCity = new ServiceCenterType(2, "KansasCity", "Kansas City", ServiceCenterClassType.KansasCity);
		public static readonly ServiceCenterType Fresno = new ServiceCenterType(3, "Fresno", "Fresno", ServiceCenterClassType.Fresno);
		public static readonly ServiceCenterType Philadelphia = new ServiceCenterType(4, "Philadelphia", "Philadelphia", ServiceCenterClassType.Philadelphia);
		public static readonly ServiceCenterType Austin = new ServiceCenterType(5, "Austin", "Austin", ServiceCenterClassType.Austin);
		public static readonly ServiceCenterType Ogden = new ServiceCenterType(6, "Ogden", "Ogden", ServiceCenterClassType.Ogden);
		/// <summary>
		/// The name contains a space, so ParseName needs "Ogden 1041", while the field and the
		/// class value are spelled Ogden1041.
		/// </summary>
		public static readonly ServiceCenterType Ogden1041 = new ServiceCenterType(7, "Ogden 1041", "Ogden 1041", ServiceCenterClassType.Ogden1041);
		public static readonly ServiceCenterType MA = new ServiceCenterType(8, "MA", "MA", ServiceCenterClassType.MA);
		public static readonly ServiceCenterType MN = new ServiceCenterType(9, "MN", "MN", ServiceCenterClassType.MN);
		public static readonly ServiceCenterType PA = new ServiceCenterType(10, "PA", "PA", ServiceCenterClassType.PA);
		public static readonly ServiceCenterType NJ = new ServiceCenterType(11, "NJ", "NJ", ServiceCenterClassType.NJ);
		public static readonly ServiceCenterType ME = new ServiceCenterType(12, "ME", "ME", ServiceCenterClassType.ME);
		public static readonly ServiceCenterType CA = new ServiceCenterType(13, "CA", "CA", ServiceCenterClassType.CA);
		public static readonly ServiceCenterType TX = new ServiceCenterType(14, "TX", "TX", ServiceCenterClassType.TX);
		public static readonly ServiceCenterType UnknownCenter = new ServiceCenterType(15, "Unknown", "Unknown", ServiceCenterClassType.UnknownCenter);
	}
	// ReSharper restore InconsistentNaming
}
