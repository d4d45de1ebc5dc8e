/*
 * Mutable holder of a diagnostic link, message text and ResultType behind IDiagnosticResult;
 * nothing is validated, so each field stays null or default until set.
 */
using System;

namespace FenteDor.Diagnostics.Core
{
	public class DiagnosticResult: IDiagnosticResult
	{
		private IDiagnosticLink _link;
		private string _message;
		private ResultType _type;

		public DiagnosticResult()
		{
		}

		#region IDiagnosticResult Members

		public IDiagnosticLink Link
		{
		   get { return _link;}
			set { _link = value;}
		}

		public string Message
		{
			get { return _message;}
			set { _message = value;}
		}

		public ResultType Type
		{
			get { return _type;}
			set { _type = value;}
		}

		#endregion
	}

} //! FenteDor.Diagnostics.Core
