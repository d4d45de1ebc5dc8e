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
		/// Equality compares ClientEfin while the hash uses ClientId. Equal instances from
		/// different clients then hash differently, so hashed collections can hold both.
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
			return ClientId;
		}
	}
}
