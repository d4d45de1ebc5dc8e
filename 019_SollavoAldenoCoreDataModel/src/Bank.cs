/*
 * Lists the known bank codes as static entries, each created with the same value for Id and
 * AldenoType, so ParseId and the inherited ParseAldenoType both take the same one-letter code.
 * Implicit conversions go between an entry and its Id.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class Bank : GeneratedNameDescAldenoType<string, Bank>
	{
		protected Bank(string id, string name, string description, string aldenoType)
		{
			Id = id;
			Name = name;
			Description = description;
			AldenoType = aldenoType;
		}

		public static implicit operator string(Bank bank)
		{
			return bank.Id;
		}

		public static implicit operator Bank(string id)
		{
			return ParseId(id);
		}

		[System.Obsolete]
		public static readonly Bank Unknown = new Bank(string.Empty, "Unknown", "Invalid or Unknown Type", string.Empty);
		[System.Obsolete]
		public static readonly Bank Null = Unknown;
		/// <summary>
		/// Several entries, this one included, share the Name "Unknown", so Name does not identify
		/// a bank; look entries up by Id or AldenoType.
		/// </summary>
		public static readonly Bank UNDEFINED = new Bank("?", "Unknown", "", "?");
		public static readonly Bank Chase = new Bank("B", "BankOne", "", "B");
		public static readonly Bank SantaBarbara = new Bank("N", "SantaBarbara", "", "N");
		public static readonly Bank Republicdirect = new Bank("R", "Unknown", "", "R");
		public static readonly Bank RiverCity = new Bank("K", "RiverCity", "", "K");
		public static readonly Bank Republic = new Bank("O", "RefundsNow", "", "O");
		public static readonly Bank CountyBankdirect = new Bank("U", "Unknown", "", "U");
	}
}
