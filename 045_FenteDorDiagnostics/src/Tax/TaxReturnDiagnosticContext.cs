/*
 * Holds the diagnostic state of one return: it reads return facts from the return adaptor, holds
 * the entry and message-id collections for the steps, and works out whether errors block e-filing.
 * The binder context is held only through a weak reference, so ErrorsDetected,
 * IsAgencyReturnKindEnabled and the step shortcuts need the binder to still be alive. The e-file
 * status is fixed in the constructor from the adaptor's flags.
 */
using System;
using System.Diagnostics;

using FenteDor.Diagnostics.Core;
using Sollavo.Taxes.ElectronicFiling;

namespace FenteDor.Diagnostics.Tax
{
    [DebuggerDisplay("TaxReturnDiagnosticContext( AgencyId: {AgencyId} AgencyReturnKind: {AgencyReturnKind} )")]
    public class TaxReturnDiagnosticContext : ITaxReturnDiagnosticContext
    {
        private readonly ITaxReturnAdaptor _returnAdaptor;
        /// <summary>
        /// A WeakReference lets the binder be collected while its returns are still referenced.
        /// </summary>
        private readonly WeakReference _parent;
        private readonly EntryLinksCollection _estimatedEntries = new EntryLinksCollection();
        private readonly EntryLinksCollection _estimatedEntryErrors = new EntryLinksCollection();
        private readonly EntryLinksCollection _overridenEntries = new EntryLinksCollection();
        private readonly EntryLinksCollection _restrictedEntries = new EntryLinksCollection();
        private readonly IntegerCollection _errors = new IntegerCollection();
        private readonly IntegerCollection _warnings = new IntegerCollection();
        private string _agencyReturnKind;
        private string _patternFormName = string.Empty;

        public TaxReturnDiagnosticContext(TaxBinderDiagnosticContext binderContext, ITaxReturnAdaptor returnAdaptor)
        {
            if ( binderContext == null )
                throw new ArgumentNullException("binderContext");
            if ( returnAdaptor == null )
                throw new ArgumentNullException("returnAdaptor");

            // Both fields are set before IsElectronicFilingApplicable receives this.
            _parent        = new WeakReference(binderContext);
            _returnAdaptor = returnAdaptor;

            if (TaxUtilities.IsElectronicFilingApplicable(this))
            {
                // Accepted comes first, then pending, then extension, then made. Example: an
                // adaptor that is both pending and made gives Pending. An extension return takes
                // its status only from an ITaxReturnAdaptorExtended and is never marked Created;
                // with a plain adaptor it keeps the default status.
                if (_returnAdaptor.IsAccepted)
                    this.EFileStatus = EFileStatus.Accepted;
                else if (_returnAdaptor.IsPending)
                    this.EFileStatus = EFileStatus.Pending;
                else if (_returnAdaptor.IsExtension)
                {
                    ITaxReturnAdaptorExtended extensionAdaptor = _returnAdaptor as ITaxReturnAdaptorExtended;

                    if(extensionAdaptor != null)
                    {
                        if(extensionAdaptor.IsExtensionAccepted)
                            this.EFileStatus = EFileStatus.ExtensionAccepted;
                        else if(extensionAdaptor.IsExtensionPending)
                            this.EFileStatus = EFileStatus.ExtensionPending;
                    }
                }
                else if (_returnAdaptor.IsEFileMade)
                    this.EFileStatus = EFileStatus.Created;
            }

            // Copied once from the binder at construction.
            DisplayEstimatedEntriesAsErrors = binderContext.DisplayEstimatedEntriesAsErrors;
        }

        public string PatternFormName {
            get { return _patternFormName; }
            set { _patternFormName = value; }
        }

        public EntryLinksCollection Estimated {
            get { return _estimatedEntries; }
        }

        public EntryLinksCollection EstimatedEntryErrors {
            get { return _estimatedEntryErrors; }
        }

        public EntryLinksCollection Overridden {
            get { return _overridenEntries; }
        }

        public EntryLinksCollection Restricted {
            get { return _restrictedEntries; }
        }
        public IntegerCollection Errors {
            get { return _errors; }
        }

        public IntegerCollection Warnings {
            get { return _warnings; }
        }

        public bool DisplayEstimatedEntriesAsErrors { get; }

        public bool ErrorsDetected {
            get {
                // Example: one restricted entry gives true outside dev mode, and the same return
                // gives false in dev mode whatever is recorded. Estimated entry errors count only
                // when DisplayEstimatedEntriesAsErrors is set, and an adaptor approval status of
                // NotApproved counts on its own.
                return ( _errors.Count > 0 ||
                         _restrictedEntries.Count > 0 ||
                         EstimatedEntryErrorsDetected ||
                         BinderContext.BinderMediator.GetEfileApprovalStatus(AgencyId, AgencyReturnKind) == EfileApproval.NotApproved
                       ) &&
                       !BinderContext.IsDevModeEnabled;
            }
        }

        public bool EstimatedEntryErrorsDetected {
            get { return _estimatedEntryErrors.Count > 0 && DisplayEstimatedEntriesAsErrors; }
        }

        public bool IsAmended {
            get { return _returnAdaptor.IsAmended; }
        }

        public bool IsPaper {
            get { return _returnAdaptor.IsPaper; }
        }

        public bool IsExtension {
            get { return _returnAdaptor.IsExtension; }
        }

        public bool IsMefEligible {
            get { return _returnAdaptor.IsMefEligible; }
        }

        public bool IsAgencyReturnKindEnabled
        {
            // The federal agency for the binder's package always counts as enabled, whatever the
            // adaptor reports.
            get { return TaxUtilities.IsFederalAgency(_returnAdaptor.AgencyId, BinderContext.PackageName) || _returnAdaptor.IsAgencyReturnKindEnabled; }
        }

        public bool PreferFedState {
            get { return _returnAdaptor.IsFedStatePreferred; }
        }

        public string AgencyId  {
            get { return _returnAdaptor.AgencyId; }
        }

        public string AgencyReturnKind {
            get {
                // Read lazily from the adaptor and kept once non-empty; a value from the setter
                // wins, but setting null or empty sends the next read back to the adaptor.
                if ( string.IsNullOrEmpty(_agencyReturnKind) )
                    _agencyReturnKind = _returnAdaptor.AgencyReturnKind;
                
                return _agencyReturnKind; 
            }
            set { _agencyReturnKind = value; }
        }

        public string AgencyTitle {
            get { return _returnAdaptor.AgencyTitle; }
        }

        /// <summary>
        /// A plain settable value starting at the enum default, read by the binder's target lookups
        /// and counts.
        /// </summary>
        public EFileAgencyTarget EFileAgencyTarget { get; set; }

        public EFileStatus EFileStatus { get; }

        /// <summary>
        /// None when the adaptor is not ITaxReturnAdaptorExtended.
        /// </summary>
        public ExtensionType ExtensionType => (_returnAdaptor as ITaxReturnAdaptorExtended)?.ExtensionType ?? ExtensionType.None;

        public IBinaryAttachmentCollection BinaryAttachments
        {
            get { return _returnAdaptor.BinaryAttachments; }
        }

        public StateResidency Residency
        {
            get { return _returnAdaptor.Residency; }
        }

        public TaxBinderDiagnosticContext BinderContext
        {
            // Null once the binder has been collected.
            get { return (TaxBinderDiagnosticContext)_parent.Target; }
        }
    }
}
