/*
 * Pairs a ReferenceType tag with a portable form of a uniform id; PortableReferenceCreator uses it
 * for both simple and indirect references.
 */
using System;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Runtime.Calculation.Reference;

namespace Sollavo.Runtime.Structure.Forms.Active.Standard
{
	public class SimpleReference : IReference
	{
		private readonly ReferenceType _referenceType;
		private readonly IUniformId _uniformId;

		public SimpleReference(ReferenceType referenceType, IUniformId uniformId)
		{
			_referenceType = referenceType;
			_uniformId = uniformId.CreatePortableId();
		}

		public ReferenceType ReferenceType
		{
			get { return _referenceType; }
		}

		public IUniformId ReferenceUniformId
		{
			get { return _uniformId; }
		}

		/// <summary>
		/// Debug text showing the tag and the id's canonical string.
		/// </summary>
		public override string ToString()
		{
			return "SimpleRef: Type = " + ReferenceType + " Ref = " + ReferenceUniformId.ToCanonicalString();
		}
	}
}
