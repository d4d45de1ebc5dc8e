/*
 * Immutable parsed help message: numeric form and entry ids plus text, where zero ids leave the
 * message unlinked to an entry.
 */
namespace FenteDor.Diagnostics.Tax
{
	public class DiagnosticMessage
	{
		private int _formId;
		private int _entryId;
		private string _message;

		public DiagnosticMessage( int formId, int entryId, string message )
		{
			_formId  = formId;
			_entryId = entryId;
			_message = message;
		}

		public int FormId
		{
			get { return _formId;  }
		}

		public int EntryId
		{
			get { return _entryId;  }
		}

		public string Message
		{
			get { return _message;  }
		}
	}
}
