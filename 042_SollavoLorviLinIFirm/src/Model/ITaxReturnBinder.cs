namespace Sollavo.LorviLin.IFirm.Model
{
	/// <summary>
	/// Represents a tax return binder (tax return instance in iFirm terminology)
	///
	/// This is a LorviLin specific interface.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("91F0F087-5A53-4523-BA0D-13F4F3496E83")]
	public interface ITaxReturnBinder
	{
		/// <summary>
		/// Package type for current workspace
		/// </summary>
		string PackageTypeStr { get; }

		/// <summary>
		/// Gets an Fact
		/// </summary>
		/// <param name="formName">Name of form</param>
		/// <param name="formCopy">Form copy number</param>
		/// <param name="entryName">Form entry/field name</param>
		/// <param name="entryCopy">Form entry/field copy number</param>
		/// <returns></returns>
		FormEntry GetFormEntry(string formName, int formCopy, string entryName, int entryCopy);

		/// <summary>
		/// Sets a fact
		/// </summary>
		/// <param name="formName">Name of form</param>
		/// <param name="formCopy">Form copy number</param>
		/// <param name="entryName">Form entry/field name</param>
		/// <param name="entryCopy">Form entry/field copy number</param>
		/// <param name="value">Value to set it to</param>
		void SetFormEntry(string formName, int formCopy, string entryName, int entryCopy, string value);
	}
}
