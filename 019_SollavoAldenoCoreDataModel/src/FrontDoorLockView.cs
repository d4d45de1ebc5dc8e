/*
 * Read shape of a front-door lock that adds a Jurisdiction and its name to the lock fields. It has
 * only a default constructor, so every value is set through properties.
 */
using System;

namespace Sollavo.Aldeno.Core.DataModel {
	[Serializable]
	public class FrontDoorLockView {
		public FrontDoorLockView() { }


		#region Public Properties
		public virtual int Id {
			get;
			set;
		}
		public virtual string Tin {
			get;
			set;
		}
		public virtual LockValue LockValue {
			get;
			set;
		}
		public virtual Jurisdiction Jurisdiction {
			get;
			set;
		}
		public virtual string JurisdictionName {
			get;
			set;
		}
		public virtual EfileType EfileType {
			get;
			set;
		}
		public virtual Efile Efile {
			get;
			set;
		}
		public virtual DateTime LockDate {
			get;
			set;
		}
		#endregion

		#region Object Overrides

		/// <summary>
		/// Null or another type gives false; otherwise only Id is compared, and the hash below is
		/// 1539 * Id.
		/// </summary>
		public override bool Equals(object obj) {
			if (this == obj) {
				return true;
			}

			FrontDoorLockView p = null;
			try { p = (FrontDoorLockView)obj; } catch (System.Exception) { return false; }
			if (p != null) {
				return (Id == p.Id);
			} else {
				return false;
			}
		}

		public override int GetHashCode() {
			int result = 57;
			result = 27 * result * Id.GetHashCode();
			return result;
		}
		#endregion
	}
}
