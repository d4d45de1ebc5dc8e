/*
 * Pairs a reference type tag with a portable copy of a uniform id; PortableReferenceCreator uses
 * it for both simple and indirect references.
 */
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Models.Active.Implementation {
	public class SimpleReference : IReference {
		private readonly ReferenceType _referenceType;
		private readonly IUniformId _uniformId;

		public SimpleReference(ReferenceType referenceType, IUniformId uniformId) {
			_referenceType = referenceType;
			// Converted once, on construction, so the readonly field holds the portable form.
			_uniformId = uniformId.CreatePortableId();
		}

		#region Properties

		public ReferenceType ReferenceType {
			get {
				return _referenceType;
			}
		}
		
		public IUniformId ReferenceUniformId {
			get {
				return _uniformId;
			}
		}

		#endregion

		public override string ToString() {
			return "SimpleRef: Type = " + ReferenceType + " Ref = " + ReferenceUniformId.ToCanonicalString();
		}
	}
}
