namespace Sollavo.Aldeno.Core.DataModel {
	/// <summary>
	/// An EFIN held by a client, with a flag marking the current one.
	/// </summary>
	public class Efin {
		public virtual int ClientId {
			get;
			set;
		}
		public virtual string ClientEfin {
			get;
			set;
		}
		public virtual bool IsCurrent {
			get;
			set;
		}
		/// <summary>
		/// Equality compares ClientEfin and the hash uses ClientEfin as well. Equal instances from
		/// different clients then hash alike, so hashed collections treat them as one.
		/// </summary>
		public override bool Equals(object obj) {
			if (this == obj) {
				return true;
			}

			try {
				Efin e = (Efin)obj;
				return (e != null && ClientEfin == e.ClientEfin);
			} catch {
				return false;
			}
		}

		public override int GetHashCode() {
			return ClientEfin == null ? 0 : ClientEfin.GetHashCode();
		}
	}
}
