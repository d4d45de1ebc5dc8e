/*
 * Holds the outcome of a binder diagnostics run: one ReturnDiagnosticsStatus per return, created
 * in the constructor in the mediator's enumeration order, plus the list of results, the binder
 * Status and two detection flags. The actions class writes to it, the rules read Status from it,
 * and enumerating it yields the return statuses.
 */
using System;
using System.Collections;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	public sealed class BinderDiagnosticsStatus : IBinderDiagnosticsStatus, IEnumerable
	{
		public bool ErrorsDetected 
		{ 
			get
			{
				return _errorsDetected;
			}
			set
			{
				_errorsDetected = value;
			}
		}

		public bool WarningsDetected 
		{ 
			get
			{
				return _warningsDetected;
			}
			set
			{
				_warningsDetected = value;
			}
		}

		public BinderDiagnosticsStatus(IBinderMediator binderMediator)
		{
			if (binderMediator == null)
			{
				throw new ArgumentNullException("binderMediator");
			}

			// ReturnCount only sets the initial capacity; the list holds whatever the enumeration
			// yields.
			_returnStatusList = new ArrayList(binderMediator.ReturnCount);

			foreach (IReturnMediator returnMediator in binderMediator)
			{
				AddReturnStatus(new ReturnDiagnosticsStatus(returnMediator.ModuleName));
			}	
			
			_results = new DiagnosticResultsCollection();
		}

		public void AddReturnStatus(ReturnDiagnosticsStatus returnStatus)
		{
			if (returnStatus == null)
			{
				throw new ArgumentNullException("returnStatus");
			}
			
			_returnStatusList.Add(returnStatus); 
		}

		/// <summary>
		/// Linear, case-insensitive search on module name; with duplicate names the first one added
		/// wins, and an unknown name returns null instead of throwing.
		/// </summary>
		public ReturnDiagnosticsStatus GetReturnStatus(string moduleName)
		{
			foreach (ReturnDiagnosticsStatus returnStatus in _returnStatusList)
			{
				if (String.Compare(returnStatus.ModuleName, moduleName, true) == 0)
				{
					return returnStatus;
				}
			}

			return null;
		}

		/// <summary>
		/// An index outside 0 to ReturnCount - 1 throws ArgumentOutOfRangeException from the
		/// ArrayList.
		/// </summary>
		public ReturnDiagnosticsStatus GetReturnStatus(int index)
		{
			return (ReturnDiagnosticsStatus) _returnStatusList[index];
		}

		public BinderStatus Status 
		{
			get
			{
				return _status;
			}
			set
			{
				_status = value; 
			}
		}

		public int ReturnCount
		{
			get
			{
				return _returnStatusList.Count;
			}
		}
		                              
		public IReturnDiagnosticsStatus this [string moduleName]
		{
			get
			{
				return GetReturnStatus(moduleName);
			}
		}

		public IReturnDiagnosticsStatus this [int index]
		{
			get
			{
				return GetReturnStatus(index);
			}
		}

		#region IBinderDiagnosticsStatus

		public void AddResult(IDiagnosticResult result)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result"); 
			}

			_results.Add(result); 
		}

		/// <summary>
		/// Exposed only through the interface; other code adds results through AddResult, which
		/// rejects null.
		/// </summary>
		IDiagnosticResultsCollection IBinderDiagnosticsStatus.Results
		{
			get
			{
				return _results; 
			}
		}

		#endregion

		public IEnumerator GetEnumerator()
		{
			return _returnStatusList.GetEnumerator();
		}

		private DiagnosticResultsCollection _results;
		private ArrayList _returnStatusList;
		private bool _errorsDetected = false;
		private bool _warningsDetected = false;
		/// <summary>
		/// A new binder starts as None, which AssignEFileStatus accepts.
		/// </summary>
		private BinderStatus _status = BinderStatus.None; 
	}
}
