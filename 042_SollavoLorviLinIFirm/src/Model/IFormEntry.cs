namespace Sollavo.LorviLin.IFirm.Model
{
	/// <summary>
	/// Represents a LorviLin diagnostic form orm fact name and value
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("70AF907F-BA1D-423A-8D29-FA9851D2D1F1")]
	public interface IFormEntry
	{
		/// <summary>
		/// Full Description of the Diagnostic form
		/// </summary>
		string FormName { get; set; }

		/// <summary>
		/// The copy of the form. Unless you have multiple copies, this is 0
		/// </summary>
		int FormCopy { get; set; }

		/// <summary>
		/// The entry (field) name on the specified form
		/// </summary>
		string EntryName { get; set; }

		/// <summary>
		/// The copy of the form entryt to get. Unless you have multiple copies, this is 0
		/// </summary>
		int EntryCopy { get; set; }

		/// <summary>
		/// The value of the entry on the given form.
		/// </summary>
		object Value { get; set; }
	}
}
