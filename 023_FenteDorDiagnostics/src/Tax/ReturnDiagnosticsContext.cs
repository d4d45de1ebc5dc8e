/*
 * Holds the diagnostic state of one return during a binder diagnosis and exposes it as that
 * return's status. It gets the return's mediator from the binder's mediator by agency id and fixes
 * the e-file status once, at construction. It gives diagnostic steps mutable collections for error
 * and warning ids and for restricted, overridden and estimated entries. Facts about the return are
 * read live from the mediator.
 */
namespace FenteDor.Diagnostics.Tax
{
	using System;

	using FenteDor.Diagnostics.Core;
	using FenteDor.Taxes.ElectronicFiling;


	public class ReturnDiagnosticsContext : IReturnDiagnosticsStatus
	{
		private IReturnMediator _returnMediator;
		/// <summary>
		/// A weak reference means this child does not keep its binder context alive; once that
		/// context has been collected, BinderContext returns null.
		/// </summary>
		private System.WeakReference _parent;

		private EFileStatusType _efileStatus = EFileStatusType.None;
		private EFileAgencyTarget _efileAgencyTarget = EFileAgencyTarget.None;
		private IntegerCollection _errors = new IntegerCollection();
		private IntegerCollection _warnings = new IntegerCollection();
		private EntryLinksCollection _restricted = new EntryLinksCollection();
		private EntryLinksCollection _overridden = new EntryLinksCollection();
		private EntryLinksCollection _estimated = new EntryLinksCollection();

		public ReturnDiagnosticsContext(BinderDiagnosticsContext binderContext, string agencyId)
		{
			if(binderContext == null)
				throw new ArgumentNullException("binderContext");
			if(agencyId == null || agencyId.Length == 0)
				throw new ArgumentNullException("agencyId");

			_parent = new System.WeakReference(binderContext);
			
			_returnMediator = binderContext.BinderMediator[agencyId];

			// Bank and SV agencies never get an e-file status. Accepted takes priority over
			// pending, and pending over made. For example, a return that reports both accepted and
			// pending is Accepted, and a return with none of the three flags stays None.
			if(TaxUtilities.IsElectronicFilingApplicatble(agencyId))
			{
				if(_returnMediator.IsAccepted)
					_efileStatus = EFileStatusType.Accepted;
				else if(_returnMediator.IsPending)
					_efileStatus = EFileStatusType.Pending;
				else if(_returnMediator.IsEFileMade)
					_efileStatus = EFileStatusType.Created;
			}
		}

		public BinderDiagnosticsContext BinderContext
		{
			get{return _parent.Target as BinderDiagnosticsContext;}
		}

		public bool ErrorsDetected
		{
			// Restricted entries count as errors, the same as error ids; warnings, overridden
			// entries and estimated entries do not.
			get{return _errors.Count > 0 || _restricted.Count > 0;}
		}

		public bool IsPaper
		{
			get{return _returnMediator.IsPaper;}
		}

		public bool IsExtension
		{
			get{return _returnMediator.IsExtension;}
		}

		public IntegerCollection Errors
		{
			get{return _errors;}
		}

		public IntegerCollection Warnings
		{
			get{return _warnings;}
		}

		public EntryLinksCollection Restricted
		{
			get{return _restricted;}
		}

		public EntryLinksCollection Overridden
		{
			get{return _overridden;}
		}

		public EntryLinksCollection Estimated
		{
			get{return _estimated;}
		}

		 
		public string AgencyId
		{
			get{return _returnMediator.AgencyId;}
		}

		public string AgencyTitle
		{
			get{return _returnMediator.AgencyTitle;}
		}

		public StateResidency Residency
		{
			get{return _returnMediator.Residency;}
		}
 
		public bool IsAgencyEnabled
		{
			
			// The federal agency counts as enabled no matter what the mediator reports.
			get{return (TaxUtilities.IsFederalAgency(_returnMediator.AgencyId) || _returnMediator.IsAgencyEnabled);}
		}

		public EFileAgencyTarget EFileAgencyTarget
		{
			get{return _efileAgencyTarget;}
			// The target starts as None and changes only through this setter; the constructor
			// never sets it.
			set{_efileAgencyTarget = value;}
		}

		public EFileStatusType EFileStatus
		{
			get{return _efileStatus;}
		}
	}
}
