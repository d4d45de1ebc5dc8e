/*
 * Diagnostic link to an entry, given by module name, form and entry. CreateEntryLink is the only
 * path that fills those fields. Callers receive null instead of a link when the form is empty.
 */
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	public class EntryLink : IEntryLink, IDiagnosticLink
	{
		private bool    _isRestricted;
		private string  _moduleName = string.Empty;
		private FormId  _formId     = FormId.Empty;
		private EntryId _entryId    = EntryId.Empty;

		public EntryLink()
		{
			_isRestricted = false;
		}

		public static EntryLink CreateEntryLink( string moduleName, FormId formId, EntryId entryId )
		{
			// FormId(null, 0) equals Empty and gives no link, while FormId("W2", 1) does.
			if( formId.Equals( FormId.Empty ) )
				return null;

			EntryLink link = new EntryLink();

			link._moduleName = moduleName;
			link._formId     = formId;
			link._entryId    = entryId;

			return link;
		}

		#region IDiagnosticLink Members

		/// <summary>
		/// This stays the empty string for instances made with the public constructor.
		/// </summary>
		public string ModuleName
		{
			get { return _moduleName; }
		}

		#endregion

		#region IEntryLink Members

		/// <summary>
		/// The struct is boxed as an interface value here, so changes through the returned object
		/// do not reach this link.
		/// </summary>
		public IFormId Form
		{
			get { return _formId; }
		}

		public IEntryId Entry
		{
			get { return _entryId; }
		}

		/// <summary>
		/// Still set by TaxBinderDiagnosticContext.AddRestrictedEntryMessage, despite being marked
		/// obsolete.
		/// </summary>
		[System.Obsolete]
		public bool IsRestricted
		{
			get { return _isRestricted; }
			set { _isRestricted = value; }
		}

		#endregion

	}
}
