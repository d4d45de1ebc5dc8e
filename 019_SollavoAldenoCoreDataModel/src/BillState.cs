/*
 * Links a Bill to an agency id, with a standalone flag stored as text.
 */
namespace Sollavo.Aldeno.Core.DataModel {
	public class BillState {
		public virtual int Id { get; set; }
		public virtual Bill Bill { get; set; }
		public virtual string AgencyId { get; set; }
		public virtual string IsStandaloneValue { get; set; }
		/// <summary>
		/// Only the exact string "T" reads true; null or "t" reads false.
		/// </summary>
		public virtual bool IsStandalone {
			get { return IsStandaloneValue == "T"; }
			set { IsStandaloneValue = value ? "T" : "F"; }
		}
	}
}
