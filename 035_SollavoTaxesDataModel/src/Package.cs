namespace Sollavo.Taxes.DataModel
{
	using System;
	using FenteDor.Core;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	/// <summary>
	/// Represents the package type normally found in a 920 record. This could be represented by the DataType that generated
	/// the record but we saw a need to broaden the scope of this value outside of the 920 record.
	/// Verify additions to this class against the S2 value in the DataTypeLookup table.  They must match.
	/// </summary>
	[Serializable()]
	public class Package : GeneratedNameDesc<int, Package>
	{
		/// <summary>
		/// One lock guards both lazily built lookups, so each is created at most once even when
		/// several threads use them first.
		/// </summary>
		private static readonly object _lockGuard = new object();

		/// <summary>
		/// Null until the first read of its property builds it.
		/// </summary>
		private static IDictionary<string, Package> _lookupByPackageType;
		private static IDictionary<string, Package> _lookupByTwoLetterId;

		/// <summary>
		/// Six packages (940, 941, 944, 94X_PIN, 943, 945) share TwoLetterId "AA" and Letter 'A',
		/// so neither value identifies a single package. Which one a lookup by "AA" yields is
		/// decided by CreateLookup.
		/// </summary>
		public static readonly Package PT_940 = new Package(1, "940", "940 Forms", "AA", 'A');
		public static readonly Package PT_941 = new Package(2, "941", "941 Forms", "AA", 'A');
		public static readonly Package PT_944 = new Package(3, "944", "944 Forms", "AA", 'A');
		public static readonly Package PT_94X_PIN = new Package(4, "94X_PIN", "94X_PIN Forms", "AA", 'A');

		public static readonly Package PT_990 = new Package(5, "990", "990 Forms", "XX", 'X');
		/// <summary>
		/// The 1040 package uses "US" and 'I', so TwoLetterId is not always Letter doubled.
		/// </summary>
		public static readonly Package PT_1040 = new Package(6, "1040", "1040 Forms", "US", 'I');
		public static readonly Package PT_1041 = new Package(7, "1041", "1041 Forms", "FF", 'F');
		public static readonly Package PT_1065 = new Package(8, "1065", "1065 Forms", "PP", 'P');
		public static readonly Package PT_1099 = new Package(9, "1099", "1099 Forms", "MM", 'M');
		public static readonly Package PT_1120S = new Package(10, "1120S", "1120S Forms", "SS", 'S');
		public static readonly Package PT_1120C = new Package(11, "1120C", "1120C Forms", "CC", 'C');
		public static readonly Package PT_5500 = new Package(12, "5500", "5500 Forms", "BB", 'B');
		public static readonly Package PT_Other = new Package(13, "Other", "Other Package Type", "OO", 'O');

		public static readonly Package PT_943 = new Package(14, "943", "943 Forms", "AA", 'A');
		public static readonly Package PT_945 = new Package(15, "945", "945 Forms", "AA", 'A');

		private static IDictionary<string, Package> LookupByPackageType
		{
			get
			{
				// Check and assignment both happen inside the lock, so two threads cannot both
				// build the dictionary; later calls return the stored one.
				lock (_lockGuard)
				{
					return _lookupByPackageType ??
						   (_lookupByPackageType = StaticFieldLookupGenerator.CreateLookup<string, Package>(p => p.Name));
				}
			}
		}

		private static IDictionary<string, Package> LookupByTwoLetterId
		{
			get
			{
				lock (_lockGuard)
				{
					return _lookupByTwoLetterId ??
						   (_lookupByTwoLetterId = StaticFieldLookupGenerator.CreateLookup<string, Package>(p => p.TwoLetterId));
				}
			}
		}

		public virtual string TwoLetterId { get; private set; }

		public virtual char Letter { get; private set; }

		#region Constructors
		/// <summary>
		/// Sets nothing, leaving TwoLetterId null and Letter '\0'.
		/// </summary>
		public Package()
		{

		}
		/// <summary>
		/// TwoLetterId and Letter are not read from the stream but copied from the declared package
		/// with the same Id, so a deserialized Id must match one of the fields above.
		/// </summary>
		protected Package(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			TwoLetterId = LookupById[Id].TwoLetterId;
			Letter = LookupById[Id].Letter;
		}

		/// <summary>
		/// Explicit constructor.
		/// </summary>
		/// <param name="id">System-wide Identifier.</param>
		/// <param name="name">System-wide name.</param>
		/// <param name="description">System-wide description.</param>
		/// <param name="twoLetterId">The two letter ID to be written in the 920 record.</param>
		/// <param name="letter">The one letter ID to be written in the 920 record.</param>
        protected Package(int id, string name, string description, string twoLetterId, char letter) : base(id)
		{
			Name = name;
			Description = description;
			TwoLetterId = twoLetterId;
			Letter = letter;
		}
		#endregion

		/// <summary>
		/// Method used to parse the package type name.
		/// </summary>
		/// <param name="packageType">Package type to parse.</param>
		/// <returns>Parsed Package object if successful.</returns>
		public static Package ParsePackageType(string packageType)
		{
			// Matches Name, such as "940" or "1120S", not Description ("940 Forms"). An unknown
			// value throws ArgumentOutOfRangeException with an empty message.
			if (LookupByPackageType.TryGetValue(packageType, out Package p))
			{
				return p;
			}
			throw new ArgumentOutOfRangeException("packageType", packageType, string.Empty);
		}

		/// <summary>
		/// Method used to parse the two letter ID.
		/// </summary>
		/// <param name="twoLetterId">Two letter Id to parse.</param>
		/// <returns>Parsed Package object if successful.</returns>
		public static Package ParseTwoLetterId(string twoLetterId)
		{
			// Keys are TwoLetterId values such as "US" or "AA". An unknown key throws
			// ArgumentOutOfRangeException.
			if (LookupByTwoLetterId.TryGetValue(twoLetterId, out Package p))
			{
				return p;
			}
			throw new ArgumentOutOfRangeException("twoLetterId", twoLetterId, string.Empty);
		}

		/// <summary>
		/// Converting a null reference throws NullReferenceException, because Id is read on it.
		/// </summary>
		public static implicit operator int (Package package)
		{
			return package.Id;
		}

		public static implicit operator Package(int id)
		{
			return Generated<int, Package>.ParseId(id);
		}
	}
}
