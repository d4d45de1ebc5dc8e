using System;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax
{
	/// <summary>
	/// This interface exposes method related to registering return conditions that are
	/// relevant to Tax and E-Filing.
	/// </summary>
	[ComVisible(true)]
	[Guid("EC6A192B-EF29-48ef-AEAB-BEAE5E8F25E6")]
	public interface IReturnConditionsRegistrator
	{
		/// <summary>
		/// Register a message id that is an exclusion to electronic submission.
		/// </summary>
		/// <param name="messageId">The id of the particular diagnostic message.</param>
		void RegisterExclusion(int messageId);

		/// <summary>
		/// Register a message id that is an warning to electronic submission.
		/// </summary>
		/// <param name="messageId">The id of the particular diagnostic message.</param>
		void RegisterWarning(int messageId);

		/// <summary>
		/// Register the fact that the specified entry contains an entry
		/// violation.
		/// </summary>
		/// <param name="moduleName">The name of the tax module being used.</param>
		/// <param name="formName">The name of the form on which the violation occurred.
		/// This is not the same as the name of the Form that the entry is contained in.</param>
		/// <param name="formCopy">If repeatable, the copy number of the form; otherwise, zero.</param>
		/// <param name="entryName">The name of the entry that is in violation.</param>
		/// <param name="entryCopy">If there is more than one entry name instance, the copy number of the entry; otherwise, zero.</param>
		void RegisterEntryViolation(string moduleName, string formName, int formCopy,
			string entryName, int entryCopy);

		/// <summary>
		/// Register the fact that the specified entry contains an entry
		/// that has been overridden.
		/// </summary>
		/// <param name="moduleName">The name of the tax module being used.</param>
		/// <param name="formName">The name of the form on which the violation occurred. If
		/// this represents a state form or a federal form with state data, this
		/// is formatted as; State:NC Form:D400, Form:1040. So &lt;StateName|Federal&gt;:&lt;FormName&gt;</param>
		/// <param name="formCopy">If repeatable, the copy number of the form; otherwise, zero.</param>
		/// <param name="entryName">The name of the entry that is in violation.</param>
		/// <param name="entryCopy">If there is more than one entry name instance, the copy number of the entry; otherwise, zero.</param>
		void RegisterOverriddendEntry(string moduleName, string formName, int formCopy,
			string entryName, int entryCopy);

		/// <summary>
		/// Register the fact that the specified entry contains an entry
		/// that is in estimate mode.
		/// </summary>
		/// <param name="moduleName">The name of the tax module being used.</param>
		/// <param name="formName">The name of the form on which the violation occurred.</param>
		/// <param name="formCopy">If repeatable, the copy number of the form; otherwise, zero.</param>
		/// <param name="entryName">The name of the entry that is in violation.</param>
		/// <param name="entryCopy">If there is more than one entry instance, the copy number of the entry; otherwise, zero.</param>
		void RegisterEstimatedEntry(string moduleName, string formName, int formCopy,
			string entryName, int entryCopy);
	}
}
