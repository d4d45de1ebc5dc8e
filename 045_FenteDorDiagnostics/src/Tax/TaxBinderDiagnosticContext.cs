/*
 * Holds the diagnostic state of one binder: it wraps the binder adaptor, builds a return context
 * for each return the adaptor exposes, and collects the messages that diagnostic steps report.
 * Return contexts can be found by agency id, by position or by e-file target, and AddReturn and
 * RemoveReturn change that set after construction. Each AddMessage overload turns its arguments
 * into an IDiagnosticMessage through the message factory and appends it to a list that Results and
 * Results2 yield in the order added. Binder-wide facts such as package name, MeF and dev mode come
 * straight from the adaptor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using FenteDor.Diagnostics.Core;
using Sollavo.Taxes.ElectronicFiling;

namespace FenteDor.Diagnostics.Tax
{
    public sealed class TaxBinderDiagnosticContext : ITaxBinderDiagnosticContext, IEnumerable
    {
        /// <summary>
        /// Starts at the enum's default until set; TaxDiagnosticStepsBuilder conditions its step
        /// groups on it not being Unregistered.
        /// </summary>
        private BinderStatus _status;
        private readonly List<TaxReturnDiagnosticContext> _contexts;
        private bool _displayEstimatedEntriesAsErrors;

        private readonly ITaxDiagnosticMessageFactory _resultsFactory = new TaxDiagnosticMessageFactory();
        private readonly List<IDiagnosticMessage> _results = new List<IDiagnosticMessage>();
        private readonly ITaxBinderAdaptor _binderAdaptor;

        public TaxBinderDiagnosticContext(ITaxBinderAdaptor binderAdaptor)
        {
            if ( binderAdaptor == null )
                throw new ArgumentNullException("binderAdaptor");

            _binderAdaptor = binderAdaptor;

            // This flag must be read before the loop below, because each
            // TaxReturnDiagnosticContext constructor copies it from the binder; it stays false
            // when the adaptor is not ITaxBinderAdaptorExtended.
            if (_binderAdaptor is ITaxBinderAdaptorExtended) {
                ITaxBinderAdaptorExtended binderAdaptorExtended = (ITaxBinderAdaptorExtended) _binderAdaptor;
                _displayEstimatedEntriesAsErrors = binderAdaptorExtended.DisplayEstimatedEntriesAsErrors;
            }

            // BinderMediator object does not change during lifetime of context
            _contexts = new List<TaxReturnDiagnosticContext>();

            // Contexts are created in the adaptor's index order, so this[i] matches
            // binderAdaptor[i] until AddReturn or RemoveReturn changes the list.
            for ( int i = 0; i < binderAdaptor.ReturnCount; i++ )
            {
                _contexts.Add(new TaxReturnDiagnosticContext(this, binderAdaptor[i]) );
            }
        }

        public string PackageName {
            get { return _binderAdaptor.PackageName; }
        }

        public ITaxBinderAdaptor BinderMediator {
            get { return _binderAdaptor; }
        }

        public BinderStatus Status {
            get { return _status; }
            set { _status = value; }
        }

        public int ReturnCount {
            get { return _contexts.Count; }
        }

        /// <summary>
        /// Whatever the parameter is called, the lookup compares it with each context's AgencyId,
        /// ignoring case.
        /// </summary>
        public ITaxReturnDiagnosticContext this[string moduleName] {
            get { return GetReturnContext(moduleName); }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException outside 0 to ReturnCount minus one.
        /// </summary>
        public ITaxReturnDiagnosticContext this[int index] {
            get { return GetReturnContext(index); }
        }

        public ITaxReturnDiagnosticContext this[EFileAgencyTarget efileTarget] {
            get { return GetReturnContext(efileTarget); }
        }

        /// <summary>
        /// True when at least one return context targets FederalState.
        /// </summary>
        public bool ContainsFederalState {
            get { return GetStatusCount(EFileAgencyTarget.FederalState) > 0; }
        }

        public bool IsFederalEfileLegacy
        {
            get
            {
                // Finds the federal context by FederalAgencyId ("US"); false when the binder holds
                // no federal return.
                return ( this[TaxDiagnosticGlobals.FederalAgencyId] != null &&
                    this[TaxDiagnosticGlobals.FederalAgencyId].EFileAgencyTarget == EFileAgencyTarget.FederalLegacy );
            }
        }

        public bool IsMefEnabled {
            get { return _binderAdaptor.IsMefEnabled; }
        }

        public bool IsDevModeEnabled {
            get { return _binderAdaptor.IsDevModeEnabled; }
        }

        public bool DisplayEstimatedEntriesAsErrors {
            get { return _displayEstimatedEntriesAsErrors; }
        }

        #region class methods

        private TaxReturnDiagnosticContext GetReturnContext(string agencyId)
        {
            foreach (TaxReturnDiagnosticContext context in _contexts)
            {
                // The first match wins, compared case-insensitively under the invariant culture;
                // null when no return has that agency id.
                if ( string.Compare(context.AgencyId, agencyId, true, CultureInfo.InvariantCulture) == 0 )
                    return context;
            }

            return null;
        }

        private TaxReturnDiagnosticContext GetReturnContext(int index)
        {
            return _contexts[index];
        }

        private TaxReturnDiagnosticContext GetReturnContext(EFileAgencyTarget efileTarget)
        {
            foreach (TaxReturnDiagnosticContext context in _contexts)
            {
                // Returns the first context with this target even if several share it; null if
                // none does.
                if ( context.EFileAgencyTarget == efileTarget )
                    return context;
            }

            return null;
        }

        private int GetStatusCount(EFileAgencyTarget statusType)
        {
            int count = 0;

            foreach ( TaxReturnDiagnosticContext context in _contexts )
            {
                if ( context.EFileAgencyTarget == statusType )
                    count++;
            }

            return count;
        }

        #endregion

        /// <summary>
        /// Form and entry ids arrive as numbers and are turned into names through the adaptor, with
        /// copy 1 assumed for both.
        /// </summary>
        internal void AddMessage(MessageType resultType, string moduleName, DiagnosticsMessageString message)
        {
            if ( message == null )
                throw new ArgumentNullException("message");

            // Check to see if this diagnostic message is related to a
            // specific entry on a form, i.e., not every message string does.
            if ( message.FormId > 0 && message.EntryId > 0 ) 
            {
                // Example: FormId 12 and EntryId 3 give an entry-linked message on copy 1 of form
                // 12's name, while FormId 0 or EntryId 0 gives a module-level message instead.
                string formName  = _binderAdaptor.GetFormName(moduleName, message.FormId);
                string entryName = _binderAdaptor.GetEntryName(moduleName, message.FormId, message.EntryId);
                
                AddMessage(resultType, message.Message, moduleName, formName, 1, entryName, 1);
            }
            else {
                AddMessage(resultType, message.Message, moduleName);
            }
        }

        /// <summary>
        /// The message text is left empty, so the link carries the whole content.
        /// </summary>
        public void AddMessage(MessageType resultType, IDiagnosticLink link)
        {
            IDiagnosticMessage message = _resultsFactory.CreateMessage(resultType, link);

            _results.Add(message);
        }

        public void AddMessage(MessageType resultType, string message)
        {
            IDiagnosticMessage resultsMessage = _resultsFactory.CreateMessage(resultType, message);

            _results.Add(resultsMessage);
        }

        public void AddMessage(MessageType resultType, string message, string moduleName)
        {
            IDiagnosticMessage resultsMessage = _resultsFactory.CreateMessage(resultType, message, moduleName);

            _results.Add(resultsMessage);
        }

        public void AddMessage(MessageType resultType, string message, string moduleName, string formName, int formCopy, string entryName, int entryCopy)
        {
            // The entry reference is looked up through the adaptor by module, form and entry name
            // before the ids are built.
            string entryReference    = _binderAdaptor.GetEntryReference(moduleName, formName, entryName);

            FormId formId            = new FormId(formName, formCopy);
            EntryId entryId          = new EntryId(entryReference, entryName, entryCopy);

            IDiagnosticMessage resultsMessage = _resultsFactory.CreateMessage(resultType, message, moduleName, formId, entryId);

            _results.Add(resultsMessage);
        }

        public void AddRestrictedEntryMessage(string moduleName, string formName, int formCopy, string entryName, int entryCopy)
        {
            string entryReference    = _binderAdaptor.GetEntryReference(moduleName, formName, entryName);

            FormId formId            = new FormId(formName, formCopy);
            EntryId entryId          = new EntryId(entryReference, entryName, entryCopy);

            // Always an Error with the no-fill text; the cast below relies on the factory's entry
            // overload having attached an IEntryLink, which is then marked restricted.
            IDiagnosticMessage noFillMessage = _resultsFactory.CreateMessage(MessageType.Error, DiagnosticMessages.NoFillMessage, moduleName, formId, entryId);
            ( (IEntryLink) noFillMessage.Link).IsRestricted = true;

            _results.Add(noFillMessage);
        }

        public void AddReturn(TaxReturnDiagnosticContext taxReturn)
        {
            _contexts.Add(taxReturn);
        }

        public void RemoveReturn(TaxReturnDiagnosticContext taxReturn)
        {
            // Uses default equality, which for this class as shown is reference identity; removing
            // an absent context does nothing, and later indexes shift down by one.
            _contexts.Remove(taxReturn);
        }

        #region IEnumerable 
        /// <summary>
        /// Enumerates the contexts this tax binder holds
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            // The enumerator walks the live list, so adding or removing a return while enumerating
            // throws InvalidOperationException.
            return _contexts.GetEnumerator(); 
        }
        #endregion

        #region ITaxBinderDiagnosticContext Members

        /// <summary>
        /// A lazy iterator over the live message list: nothing is copied, and adding a message
        /// while a caller is still enumerating throws.
        /// </summary>
        public IEnumerable<IDiagnosticMessage> Results2 {
            get {
                foreach ( IDiagnosticMessage diagnosticMessage in _results )
                    yield return diagnosticMessage;
            }
        }

        public IEnumerable Results {
            // A non-generic view of the same sequence.
            get { return Results2;}
        }

        #endregion
    }
}
