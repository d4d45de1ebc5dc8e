using System;
using System.Collections.Generic;

namespace Sollavo.LorviLin.IFirm.Model
{
	/// <summary>
	/// Extensions to class PackageType
	/// </summary>
	public static class PackageTypeEx
	{
		/// <summary>
		/// Returns matching iFirm entity type
		/// </summary>
		/// <param name="packageType">The packageType we're want an iFirm entity type for</param>
		/// <returns>iFirm entity type string or <see cref="string.Empty"/> if <paramref name="packageType"/> is invalid</returns>
		public static string IFirmEntityTypeFromPackageType(this PackageType packageType)
		{
			// Packages absent from the table, such as None, give string.Empty. Mapped packages
			// with a null entry (EmplBenefit, EstateTax, GiftTax, Misc) return null, not empty.
			return packageIFirmEntityTypeLookup.TryGetValue(packageType, out string entityType) ? entityType : string.Empty;
		}

		/// <summary>
		/// Returns matching PackageType enum.
		///
		/// Checks for both: primary and renamed package type names
		/// </summary>
		/// <param name="packageType">Package type string to convert to Package enum</param>
		///
		/// <returns><see cref="PackageType"/> or <see cref="PackageType.None"/> if <paramref name="packageType"/> has no match</returns>
		public static PackageType PackageTypeFromPackageTypeString(this string packageType)
		{
			if (string.IsNullOrEmpty(packageType)) {
				throw new ArgumentNullException(nameof(packageType), "Package Type cannot be null");
			}

			// Lookup is case-sensitive and uses the long names, e.g. "EmplBenefitR" and
			// "ExemptOrgR" rather than the enum names.
			return packageTypeLookup.TryGetValue(packageType, out PackageType packageEnum) ? packageEnum : PackageType.None;
		}

		/// <summary>
		/// Returns PackageType character from Package Type string
		/// </summary>
		/// <param name="packageType"></param>
		/// <returns></returns>
		public static char PackageCharFromPackageTypeString(this string packageType)
		{
			if (string.IsNullOrEmpty(packageType)) {
				throw new ArgumentNullException(nameof(packageType));
			}

			// A space is returned when the name is unknown or maps to None, since None has no
			// character.
			char packCharacter = ' ';
			if (packageTypeLookup.TryGetValue(packageType, out PackageType packageEnum)) {
				_ = packageCharLookup.TryGetValue(packageEnum, out packCharacter);
				return packCharacter;
			}

			return packCharacter;
		}

		/// <summary>
		/// Returns a PackageType character from Package Type short string
		/// </summary>
		/// <param name="packageShortString"></param>
		/// <returns></returns>
		public static char PackageCharFromPackageShortString(this string packageShortString)
		{
			if (string.IsNullOrEmpty(packageShortString)) {
				throw new ArgumentNullException(nameof(packageShortString));
			}

			char packCharacter = ' ';
			if (packageByShortStringsLookup.TryGetValue(packageShortString, out PackageType packageEnum)) {
				_ = packageCharLookup.TryGetValue(packageEnum, out packCharacter);
				return packCharacter;
			}

			return packCharacter;
		}

		/// <summary>
		/// Returns PackackageType enum value from a package short string value
		/// </summary>
		/// <param name="packageShortString"></param>
		/// <returns></returns>
		public static PackageType PackageTypeFromPackageShortString(this string packageShortString)
		{
			if (string.IsNullOrEmpty(packageShortString)) {
				throw new ArgumentNullException(nameof(packageShortString));
			}

			 // An unknown short string leaves pt at its default, PackageType.None.
			 packageByShortStringsLookup.TryGetValue(packageShortString, out PackageType pt);
			return pt;
		}

		/// <summary>
		/// Only this table maps " " to None. Every other table leaves None out.
		/// </summary>
		private static Dictionary<string, PackageType> packageTypeLookup =
			new Dictionary<string, PackageType> {
				{ "Individual", PackageType.Individual },
				{ "SCorp", PackageType.SCorp },
				{ "CCorp", PackageType.CCorp },
				{ "Partnership", PackageType.Partnership },
				{ "Fiduciary", PackageType.Fiduciary },
				{ "EmplBenefitR", PackageType.EmplBenefit },
				{ "EstateTax", PackageType.EstateTax },
				{ "GiftTax", PackageType.GiftTax },
				{ "ExemptOrgR", PackageType.ExemptOrg },
				{ "Misc", PackageType.Misc },
				{ " ", PackageType.None }
			};

		private static Dictionary<string, PackageType> packageByShortStringsLookup =
			new Dictionary<string, PackageType> {
				{ "US", PackageType.Individual },
				{ "SS", PackageType.SCorp },
				{ "CC", PackageType.CCorp },
				{ "PP", PackageType.Partnership },
				{ "FF", PackageType.Fiduciary },
				{ "BB", PackageType.EmplBenefit },
				{ "EE", PackageType.EstateTax },
				{ "GG", PackageType.GiftTax },
				{ "XX", PackageType.ExemptOrg },
				{ "MM", PackageType.Misc }
			};

		private static Dictionary<PackageType, char> packageCharLookup =
			new Dictionary<PackageType, char> {
				{ PackageType.Individual, 'I' },
				{ PackageType.SCorp, 'S' },
				{ PackageType.CCorp, 'C' },
				{ PackageType.Partnership, 'P' },
				{ PackageType.Fiduciary, 'F' },
				{ PackageType.EmplBenefit, 'B' },
				{ PackageType.EstateTax, 'W' },
				{ PackageType.GiftTax, 'G' },
				{ PackageType.ExemptOrg, 'X' },
				{ PackageType.Misc, 'M' }
			};

		/// <summary>
		/// This table is not read by any method shown here.
		/// </summary>
		private static Dictionary<PackageType, string> packageShortStringsLookup =
			new Dictionary<PackageType, string> {
				{ PackageType.Individual, "US" },
				{ PackageType.SCorp, "SS" },
				{ PackageType.CCorp, "CC" },
				{ PackageType.Partnership, "PP" },
				{ PackageType.Fiduciary, "FF" },
				{ PackageType.EmplBenefit, "BB" },
				{ PackageType.EstateTax, "EE" },
				{ PackageType.GiftTax, "GG" },
				{ PackageType.ExemptOrg, "XX" },
				{ PackageType.Misc, "MM" }
			};

		/// <summary>
		/// Fiduciary maps to the general "Other" entity type rather than one of its own.
		/// </summary>
		private static Dictionary<PackageType, string> packageIFirmEntityTypeLookup = new Dictionary<PackageType, string> {
				{ PackageType.Individual, "Individual" },
				{ PackageType.SCorp, "S-Corporation" },
				{ PackageType.CCorp, "C-Corporation" },
				{ PackageType.Partnership, "Partnership" },
				{ PackageType.Fiduciary, "Other" },
				{ PackageType.EmplBenefit, null },
				{ PackageType.EstateTax, null },
				{ PackageType.GiftTax, null },
				{ PackageType.ExemptOrg, "Non-Profit Organization" },
				{ PackageType.Misc, null }
			};
	}
}
