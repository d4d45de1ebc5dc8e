/*
 * Holds prior-year bank figures for a TIN and bank: the federal acknowledged and funded amounts,
 * stored as doubles.
 */
using System;

namespace Sollavo.Aldeno.Core.DataModel {
	public class LuBankPriorYrData {
		public virtual string Tin { get; set; }
		public virtual string BankId { get; set; }
		public virtual Double FedAckAmount { get; set; }
		public virtual Double FedFundedAmount { get; set; }
	}
}
