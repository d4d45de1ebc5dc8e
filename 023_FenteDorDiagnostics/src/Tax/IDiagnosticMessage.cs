/*
 * Exposes to COM a read-only diagnostic message: the form id, entry id and message text.
 */
using System;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax
{
	[ComVisible(true)]
	[Guid("C24BE581-1BD8-45d7-BD3E-776116EBCCBC")]
	public interface IDiagnosticMessage
	{
		int			FormId				{ get; }
		int			EntryId				{ get; }
		string		Message				{ get; }
	}
}
