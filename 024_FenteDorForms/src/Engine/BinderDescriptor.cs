/*
 * Holds a serializable snapshot of a Binder's Id and PackageName, which PopulateFrom copies from
 * the Binder; the internal setters keep code outside this assembly from changing them.
 */
using System;

namespace FenteDor.Forms.Engine {
	[Serializable]
	public class BinderDescriptor : Core.Descriptor<Binder> {
		private Guid _id;
		private String _packageName;

		public BinderDescriptor() : base() {
		}

		public Guid Id {
			get {
				return _id;
			}
			internal set {
				_id = value;
			}
		}

		public string PackageName {
			get {
				return _packageName;
			}
			internal set {
				_packageName = value;
			}
		}

		/// <summary>
		/// A null item throws before either property is assigned, so the descriptor keeps its
		/// earlier values.
		/// </summary>
		public override void PopulateFrom(Binder item) {
			if(item == null) {
				throw new ArgumentNullException("item");
			}
			Id = item.Id;
			PackageName = item.PackageName;
		}

	}
}
