using System;

namespace Sollavo.LorviLin.IFirm.Model
{
	/// <inheritdoc cref="IFormEntry" />
	/// <inheritdoc cref="IEquatable{FormEntry}"/>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("24EB58F6-3701-4D72-B232-68C1F341CF57")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class FormEntry : IFormEntry, IEquatable<FormEntry>
	{
		/// <inheritdoc />
		public string FormName { get; set; }

		/// <inheritdoc />
		public int FormCopy { get; set; }

		/// <inheritdoc />
		public string EntryName { get; set; }

		/// <inheritdoc />
		public int EntryCopy { get; set; }

		/// <inheritdoc />
		public object Value { get; set; }

		/// <inheritdoc />
		public bool Equals(FormEntry other)
		{
			if (other == null) {
				return false;
			}

			// Value is not compared, so two entries at the same location with different values
			// count as equal. GetHashCode is not overridden to match.
			return Equals(other.FormName, other.FormCopy, other.EntryName, other.EntryCopy);
		}

		/// <summary>
		/// Check this FormEntry equality with specifed properties
		/// </summary>
		/// <param name="formName"></param>
		/// <param name="formCopy"></param>
		/// <param name="entryName"></param>
		/// <param name="entryCopy"></param>
		/// <returns></returns>
		public bool Equals(string formName, int formCopy, string entryName, int entryCopy)
		{
			// Names compare without regard to case and copies must match exactly. A null FormName
			// or EntryName on this instance throws NullReferenceException.
			return FormName.Equals(formName, StringComparison.CurrentCultureIgnoreCase) && FormCopy == formCopy && EntryName.Equals(entryName, StringComparison.CurrentCultureIgnoreCase) && EntryCopy == entryCopy;
		}
	}
}
