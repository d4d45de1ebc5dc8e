/*
 * Records a lock on a TIN for one e-file type, tied to an Efile and stamped with a lock date. The
 * constructors either take every value or copy the TIN and type from an Efile. Equality and
 * hashing use Id alone.
 */
using System;

namespace Sollavo.Aldeno.Core.DataModel {
	[Serializable]
	public class FrontDoorLock {
		public FrontDoorLock() { }

		public FrontDoorLock(string tin, LockValue lockValue, EfileType efileType, Efile efile, DateTime lockDate) {
			Tin = tin;
			LockValue = lockValue;
			EfileType = efileType;
			Efile = efile;
			LockDate = lockDate;
		}

		public FrontDoorLock(Efile efile, LockValue lockValue ) {
			CreateFromEfile(efile, lockValue);
		}
		/// <summary>
		/// Sets the lock value to Locked by default.
		/// </summary>
		public FrontDoorLock(Efile efile) {
			CreateFromEfile(efile, LockValue.Locked);
		}

		/// <summary>
		/// Copies Tin and EfileType from the efile and sets LockDate to local DateTime.Now. The
		/// date is therefore the construction time, not one taken from the efile.
		/// </summary>
		private void CreateFromEfile(Efile efile, LockValue lockValue) {
			Tin = efile.Tin;
			LockValue = lockValue;
			EfileType = efile.EfileType;
			Efile = efile;
			LockDate = DateTime.Now;
		}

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

		public override bool Equals(object obj) {
			if (this == obj) {
				return true;
			}

			FrontDoorLock p = null;
			try { p = (FrontDoorLock)obj; } catch (System.Exception) { return false; }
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
