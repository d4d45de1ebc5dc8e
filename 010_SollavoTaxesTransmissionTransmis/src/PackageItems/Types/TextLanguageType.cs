/*
 * Backs the language set with three static indexes: by Id, by Name with an ordinal comparer, and
 * by TextLanguageClassType. The static constructor builds them once, and the Parse methods search
 * them. Ints convert implicitly both ways through Id and ParseId, and equality and hash codes use
 * Name alone.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FenteDor.Core;
using WebServiceComms;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types
{
	/// <summary>
	/// Closed set of text languages exposed to COM. Unmatched ids, names or AldenoTypes resolve to
	/// Unknown.
	/// </summary>
	[Guid("B8EFD09A-271C-45B3-89DD-F83573AD1297")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	// ReSharper disable InconsistentNaming
	[ComVisible(true)]
	public class TextLanguageType
	{
		public int Id { get { return _id; } }
		public string Name { get { return _name; } }
		public string Description { get { return _description; } }
		public TextLanguageClassType AldenoType { get { return _aldenoType; } }

		public static IDictionary<int, TextLanguageType> LookupById
		{
			get { return _lookupById; }
		}

		public static TextLanguageType ParseId(int idValue)
		{
			TextLanguageType result;
			// For example, ParseId(3) misses, because only 0, 1 and 2 are defined, and returns
			// Unknown, whose Id is 0.
			if (_lookupById.TryGetValue(idValue, out result)) return result;
			return Null;
		}

		public static TextLanguageType ParseName(string name)
		{
			TextLanguageType result;
			// Matching is ordinal, so "English" finds English, while "english" returns Unknown.
			if (_lookupByName.TryGetValue(name, out result)) return result;
			return Null;
		}

		public static TextLanguageType ParseAldenoType(TextLanguageClassType type)
		{
			TextLanguageType result;
			if (_lookupByAldenoType.TryGetValue(type, out result)) return result;
			return Null;
		}

		public static implicit operator int(TextLanguageType type)
		{
			// Reads Id from the instance, so converting a null reference throws
			// NullReferenceException.
			return type.Id;
		}

		public static implicit operator TextLanguageType(int id)
		{
			return ParseId(id);
		}

		public static bool operator ==(TextLanguageType x, TextLanguageType y)
		{
			// Casting to object keeps these null checks as reference tests instead of calling this
			// operator recursively.
			object oX = x;
			object oY = y;

			if ((oX == null) && (oY == null))
				return true;
			if ((oX == null) && (oY != null))
				return false;
			if ((oX != null) && (oY == null))
				return false;

			// Only Name is compared; Id, Description and AldenoType play no part in equality.
			return x.Name == y.Name;
		}

		public static bool operator !=(TextLanguageType x, TextLanguageType y)
		{
			return !(x == y);
		}

		public override bool Equals(object obj)
		{
			return (obj is TextLanguageType) && (this == (TextLanguageType)obj);
		}

		public override int GetHashCode()
		{
			// Hashes _name so that hashing agrees with the Name-based equality.
			return _name.GetHashCode();
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// The constructor is protected, so only this class and its subclasses can add languages.
		/// </summary>
		protected TextLanguageType(int id, string name, string description, TextLanguageClassType aldenoType)
		{
			_id = id;
			_name = name;
			_description = description;
			_aldenoType = aldenoType;
		}

		static TextLanguageType()
		{
			// C# runs the static field initializers first, so Unknown, English and Spanish already
			// exist when these indexes are built.
			_lookupById = StaticFieldLookupGenerator.CreateLookup<int, TextLanguageType>(p => p.Id);
			_lookupByName = StaticFieldLookupGenerator.CreateLookup<string, TextLanguageType>(p => p.Name, StringComparer.Ordinal);
			_lookupByAldenoType = StaticFieldLookupGenerator.CreateLookup<TextLanguageClassType, TextLanguageType>(p => p.AldenoType);
		}

		protected int _id;
		protected string _name;
		protected string _description;
		protected TextLanguageClassType _aldenoType;

		private static IDictionary<int, TextLanguageType> _lookupById;
		private static IDictionary<string, TextLanguageType> _lookupByName;
		private static IDictionary<TextLanguageClassType, TextLanguageType> _lookupByAldenoType;

		/// <summary>
		/// Fallback with id 0. Its AldenoType is English, so it maps back to the same class value as
		/// English.
		/// </summary>
		public static readonly TextLanguageType Unknown = new TextLanguageType(0, "Unknown", "Invalid or Unknown Type", TextLanguageClassType.English);
		/// <summary>
		/// This is the same instance as Unknown, not a null reference; it is what the Parse methods
		/// return on a miss.
		/// </summary>
		public static readonly TextLanguageType Null = Unknown;
		public static readonly TextLanguageType English = new TextLanguageType(1, "English", "English Language", TextLanguageClassType.English);
		public static readonly TextLanguageType Spanish = new TextLanguageType(2, "Spanish", "Spanish Language", TextLanguageClassType.Spanish);
	}
	// ReSharper restore InconsistentNaming
}
