/*
 * Maps package long names to short names and back through one shared instance built when the type
 * loads. Each package is stored as a single PackageName in two hashtables, one keyed by long name
 * and one by short name, so both lookups return the same object. GetValue chooses the table by
 * isLong.
 */
using System.Collections;
using System.Globalization;

namespace FenteDor.Diagnostics.Tax
{
	public sealed class PackageNamesMap
	{
		private static readonly PackageNamesMap _instance = new PackageNamesMap();

		/// <summary>
		/// Hashing and comparison ignore case using the culture that is current when the table is
		/// built.
		/// </summary>
		private Hashtable _shortToLong = new Hashtable(
			new CaseInsensitiveHashCodeProvider(CultureInfo.CurrentCulture),
			new CaseInsensitiveComparer(CultureInfo.CurrentCulture));

		private Hashtable _longToShort = new Hashtable(
			new CaseInsensitiveHashCodeProvider(CultureInfo.CurrentCulture),
			new CaseInsensitiveComparer(CultureInfo.CurrentCulture));

		public PackageNamesMap()
		{
			Initialize();
		}

		private void AddPackageName(string longName, string shortName, string id)
		{
			PackageName data = new PackageName(longName, shortName, id);

			// Hashtable.Add throws on a duplicate key, so a repeated long or short name, ignoring
			// case, makes construction fail.
			_longToShort.Add(data.LongName, data);
			_shortToLong.Add(data.ShortName, data);
		}

		private void Initialize()
		{
			AddPackageName("Individual", "US", "");  
			AddPackageName("SCorp", "SS", "S");
			AddPackageName("CCorp", "CC", "C");
			AddPackageName("Partnership", "PP", "P");
			AddPackageName("Fiduciary", "FF", "F");
			AddPackageName("Organizer", "OO", "O");
			AddPackageName("EmplBenefitR", "BB", "B");
			AddPackageName("EstateTax", "EE", "E");
			AddPackageName("GiftTax", "GG", "G");
			AddPackageName("ExemptOrgR", "XX", "X");
			AddPackageName("Misc", "MM", "M");
			AddPackageName("PuertoRicoInd", "PR", "U");
		}

		public static PackageName GetValue(string name, bool isLong)
		{
			if(isLong)
				return _instance._longToShort[name] as PackageName;
			else
				return _instance._shortToLong[name] as PackageName;
		}

		/// <summary>
		/// For example, "ss" finds the SCorp entry and returns "SCorp". An unknown name makes
		/// GetValue return null, so this member access throws.
		/// </summary>
		public static string GetLongName(string shortName)
		{
			return GetValue(shortName, false).LongName;
		}

		public static string GetShortName(string longName)
		{
			return GetValue(longName, true).ShortName;
		}
	}

}
