/*
 * Collects the diagnostic results for a binder of returns and gives out one context per return.
 * The constructor builds a ReturnDiagnosticsContext for each return the mediator reports, in the
 * mediator's index order, and each context keeps that return's agency id. Every AddMessage
 * overload turns its arguments into a result through the results factory and appends it to one
 * results collection. That collection is exposed only through the IBinderDiagnosticsStatus
 * interface. Overloads that take form and entry names first ask the mediator for the entry's
 * element reference, so the resulting link carries it.
 */
using System;
using System.Collections;
using System.Globalization;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	public sealed class BinderDiagnosticsContext : IBinderDiagnosticsStatus, IEnumerable
	{
		private IBinderMediator                     _binderMediator;
		private BinderStatus                        _status           = BinderStatus.None;
		private DiagnosticResultsCollection         _results;
		private ReturnDiagnosticsContext[]		    _contexts;
		private ITaxDiagnosticResultsFactory        _resultsFactory   = new TaxDiagnosticResultsFactory();

		public  BinderDiagnosticsContext( IBinderMediator binderMediator )
		{
			if( binderMediator == null )
				throw new ArgumentNullException( "binderMediator" );

			_binderMediator = binderMediator;
			_results        = new DiagnosticResultsCollection();
			// The array length is fixed here, so ReturnCount reports the number of returns as of
			// construction.
			_contexts       = new ReturnDiagnosticsContext[binderMediator.ReturnCount];

			for( int i = 0; i < binderMediator.ReturnCount; i++ )
			{
				IReturnMediator returnMediator = binderMediator[i];
				// Each context is handed this binder context, so every return context reaches the
				// same binder.
				_contexts[i] = new ReturnDiagnosticsContext(this, returnMediator.AgencyId);
			}
		}


		/// <summary>
		/// Agency ids match ignoring case under the invariant culture, so "us" finds a context
		/// created for "US". The first match in construction order wins, and the method returns
		/// null when nothing matches.
		/// </summary>
		public ReturnDiagnosticsContext GetReturnContext(string agencyId)
		{
			foreach( ReturnDiagnosticsContext context in _contexts )
				if( String.Compare( context.AgencyId, agencyId, true, CultureInfo.InvariantCulture ) == 0 )
					return context;

			return null;
		}

		/// <summary>
		/// An index outside 0..ReturnCount-1 throws the array's IndexOutOfRangeException.
		/// </summary>
		public ReturnDiagnosticsContext GetReturnContext( int index )
		{
			return _contexts[index];
		}


		public string PackageName
		{
			get { return _binderMediator.PackageName; }
		}

		public IBinderMediator BinderMediator
		{
			get
			{
				return _binderMediator;
			}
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
			get { return _contexts.Length; }
		}

		/// <summary>
		/// The string is matched against each return's agency id through GetReturnContext(string),
		/// and the indexer yields null when there is no match.
		/// </summary>
		public IReturnDiagnosticsStatus this[string moduleName]
		{
			get { return GetReturnContext(moduleName); }
		}

		public IReturnDiagnosticsStatus this[int index]
		{
			get { return GetReturnContext( index ); }
		}
 
		public void AddMessage(ResultType resultType, IDiagnosticLink link )
		{
			IDiagnosticResult result = _resultsFactory.CreateResult( resultType, link );
			_results.Add( result );
		}

		public void AddMessage(ResultType resultType, string message )
		{
			IDiagnosticResult result = _resultsFactory.CreateResult( resultType, message );
			_results.Add( result );
		}

		public void AddMessage(ResultType resultType, string message, string moduleName )
		{
			IDiagnosticResult result = _resultsFactory.CreateResult( resultType, message, moduleName );
			_results.Add( result );
		}

		/// <summary>
		/// The mediator resolves the element reference from the module, form and entry names, and
		/// the result then links to that entry.
		/// </summary>
		public void AddMessage(ResultType resultType, string message, string moduleName, string formName, 
			int formCopy, string entryName, int entryCopy )
		{
			string elementReference = _binderMediator.GetEntryReference( moduleName, formName, entryName );
			FormId  formId  = new FormId( formName, formCopy );
			EntryId entryId = new EntryId( elementReference, entryName, entryCopy );

			IDiagnosticResult result = _resultsFactory.CreateResult(resultType, message, moduleName, formId, entryId );
			_results.Add( result );
		}

		/// <summary>
		/// The result is always an Error with the no-fill message. Its link is flagged restricted
		/// before the result is added.
		/// </summary>
		public void AddRestrictedEntryMessage(string moduleName, string formName,
			int formCopy, string entryName, int entryCopy)
		{
			string elementReference = _binderMediator.GetEntryReference( moduleName, formName, entryName );
			FormId  formId  = new FormId( formName, formCopy );
			EntryId entryId = new EntryId( elementReference, entryName, entryCopy );

			IDiagnosticResult result = _resultsFactory.CreateResult(ResultType.Error, DiagnosticMessages.NoFillMessage,
													   moduleName, formId, entryId );
			
			((IEntryLink)result.Link).IsRestricted = true;
			_results.Add( result );
		}

		public void AddMessage(ResultType resultType, string moduleName, DiagnosticMessage message )
		{
			if( message == null )
				throw new ArgumentNullException( "message" );

			// A message becomes entry-linked only when both ids are positive. The numeric ids are
			// turned into names through the mediator, and both copy numbers are fixed at 1. For
			// example FormId 12 with EntryId 0 falls through to a module-linked result.
			if( message.FormId > 0 && message.EntryId > 0 )
			{
				string formName  = _binderMediator.GetFormName( moduleName, message.FormId );
				string entryName = _binderMediator.GetEntryName( moduleName, message.FormId, message.EntryId );
				AddMessage( resultType, message.Message, moduleName, formName, 1, entryName, 1 );
			}
			else
				AddMessage( resultType, message.Message, moduleName );
		}

		IDiagnosticResultsCollection IBinderDiagnosticsStatus.Results
		{
			get { return _results; }
		}

		/// <summary>
		/// Enumeration yields the ReturnDiagnosticsContext objects in construction order, not the
		/// results.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return _contexts.GetEnumerator();
		}
	}
}
