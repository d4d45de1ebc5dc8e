/*
 * Declares a class with no constructors, members or fields.
 */
namespace Sollavo.Runtime.Structure.Forms.Data.Delta
{
	using Sollavo.Core;

	public class FormsetDataDeltaDuplicator
	{
		#region Constructors
		#endregion

		#region Structure

		#endregion

		#region Fields
		#endregion
	}
}
