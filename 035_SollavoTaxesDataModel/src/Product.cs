namespace Sollavo.Taxes.DataModel
{
	using System; 
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents the values written to the us010.product field.
	/// Verify additions to this class against the SBProducts table in the data warehousing database.
	/// Verify additions to this class against the Clients table in the master database.
	/// </summary>
	[Serializable()]
	public class Product : GeneratedNameDesc<int, Product>
	{
		/// <summary>
		/// Id 0 marks an invalid or unknown product. Null below is this same instance, not a
		/// separate value.
		/// </summary>
		public static readonly Product Unknown = new Product(0, "Unknown", "Invalid or Unknown Type", 0, 0);
		public static readonly Product Null = Unknown;
		/// <summary>
		/// The last two arguments are ClientId and ResolvedId. They are shared: TWD, TWO and IPO
		/// all have 18 and 1, while ATX, PHX, TST and PCR have 20 and 2, so neither value
		/// identifies a product.
		/// </summary>
		public static readonly Product TWD = new Product(1, "TWD", "LorviLin", 18, 1);
		public static readonly Product ATX = new Product(2, "ATX", "Payroll", 20, 2);
		public static readonly Product TWO = new Product(3, "TWO", "LorviLin Online", 18, 1);
		public static readonly Product IPO = new Product(4, "IPO", "InterviewPlus", 18, 1);
		public static readonly Product PHX = new Product(5, "PHX", "ATX Tax", 20, 2);
		public static readonly Product TST = new Product(6, "TST", "Trust", 20, 2);
		public static readonly Product HRB = new Product(7, "HRB", "HR Block", 20, 7);
		public static readonly Product PCR = new Product(8, "PCR", "ATX Payroll Compliance Reporting", 20, 2);

		protected Product()
		{
		}
		/// <summary>
		/// ClientId and ResolvedId come from the declared product with the same Id, not from the
		/// stream, so the Id must match a field above.
		/// </summary>
		protected Product(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			ClientId = LookupById[Id].ClientId;
			ResolvedId = LookupById[Id].ResolvedId;
		}
		public Product(int id, string name, string description, int clientId, int resolvedId) : base(id)
		{
			Name = name;
			Description = description;
			ClientId = clientId;
			ResolvedId = resolvedId; 
		}

		public int ResolvedId { get; protected set; }
		public int ClientId { get; protected set; }

		public static implicit operator int (Product product)
		{
			return product.Id;
		}

		public static implicit operator Product(int id)
		{
			return Generated<int, Product>.ParseId(id);
		}
	}
}
