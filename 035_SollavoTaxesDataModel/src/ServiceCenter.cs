/*
 * Defines the fixed set of service centers, each with an id, a name, a description and an IRS
 * processing site code. ParseIrsProcessingSite matches a code against every defined center, and
 * the implicit conversions switch between a center and its id. During deserialization, the site
 * code comes from the defined center that has the same id.
 */
namespace Sollavo.Taxes.DataModel
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.Serialization;
	/// <summary>
	/// The IRS service center a return is filed with. Names match the manifest's ServiceCenterClassType
	/// values; IrsProcessingSite is the two-letter site code the desktop program hands in.
	/// </summary>
	[Serializable()]
	public class ServiceCenter : GeneratedNameDesc<int, ServiceCenter>
	{
		/// <summary>
		/// The ids 1 to 15 are what the int conversions and deserialization rely on, so an id must
		/// not be reused or changed.
		/// </summary>
		public static readonly ServiceCenter Andover = new ServiceCenter(1, "Andover", "Andover", "AN");
		public static readonly ServiceCenter KansasCity = new ServiceCenter(2, "KansasCity", "Kansas City", "KA");
		public static readonly ServiceCenter Fresno = new ServiceCenter(3, "Fresno", "Fresno", "FR");
		public static readonly ServiceCenter Philadelphia = new ServiceCenter(4, "Philadelphia", "Philadelphia", "PH");
		public static readonly ServiceCenter Austin = new ServiceCenter(5, "Austin", "Austin", "AU");
		public static readonly ServiceCenter Ogden = new ServiceCenter(6, "Ogden", "Ogden", "OG");
		/// <summary>
		/// This site code is six characters long. It matches only "OG1041", never "OG".
		/// </summary>
		public static readonly ServiceCenter Ogden1041 = new ServiceCenter(7, "Ogden1041", "Ogden 1041", "OG1041");
		public static readonly ServiceCenter MA = new ServiceCenter(8, "MA", "MA", "MA");
		public static readonly ServiceCenter MN = new ServiceCenter(9, "MN", "MN", "MN");
		public static readonly ServiceCenter PA = new ServiceCenter(10, "PA", "PA", "PA");
		public static readonly ServiceCenter NJ = new ServiceCenter(11, "NJ", "NJ", "NJ");
		public static readonly ServiceCenter ME = new ServiceCenter(12, "ME", "ME", "ME");
		public static readonly ServiceCenter CA = new ServiceCenter(13, "CA", "CA", "CA");
		public static readonly ServiceCenter TX = new ServiceCenter(14, "TX", "TX", "TX");
		/// <summary>
		/// UnknownCenter has an empty site code, so ParseIrsProcessingSite never matches it and
		/// returns it only as the fallback.
		/// </summary>
		public static readonly ServiceCenter UnknownCenter = new ServiceCenter(15, "UnknownCenter", "Unknown", "");

		protected ServiceCenter()
		{
		}
		protected ServiceCenter(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// The site code is not read from the stream. It is copied from the static center with
			// the same Id, so a deserialized center gets the current code.
			IrsProcessingSite = LookupById[Id].IrsProcessingSite;
		}
		protected ServiceCenter(int id, string name, string description, string irsProcessingSite) : base(id)
		{
			Name = name;
			Description = description;
			IrsProcessingSite = irsProcessingSite;
		}

		public string IrsProcessingSite { get; protected set; }

		/// <summary>
		/// Finds the center of an IRS processing site code (ignoring case); an unknown or empty code
		/// gives UnknownCenter.
		/// </summary>
		public static ServiceCenter ParseIrsProcessingSite(string irsProcessingSite)
		{
			// The Length check stops an empty argument from matching UnknownCenter's empty code. A
			// null argument also matches nothing. With the case-insensitive compare, "og" gives
			// Ogden and "xx" gives UnknownCenter.
			return LookupById.Values.FirstOrDefault(c => c.IrsProcessingSite.Length > 0 && string.Equals(c.IrsProcessingSite, irsProcessingSite, StringComparison.OrdinalIgnoreCase)) ?? UnknownCenter;
		}

		public static implicit operator int(ServiceCenter serviceCenter)
		{
			// A null center throws NullReferenceException here.
			return serviceCenter.Id;
		}

		public static implicit operator ServiceCenter(int id)
		{
			// Goes the opposite way from the operator above, using the id lookup of Generated.
			return Generated<int, ServiceCenter>.ParseId(id);
		}
	}
}
