using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Reference
{
	/// <summary>
	/// Models a reference to an element in a structural model
	/// </summary>
	public interface IReference
	{
		/// <summary>
		/// The type of this reference 
		/// </summary>
		ReferenceType ReferenceType { get; }

		/// <summary>
		/// The absolute reference identifier
		/// </summary>
		IUniformId ReferenceUniformId { get; }
	}
}
