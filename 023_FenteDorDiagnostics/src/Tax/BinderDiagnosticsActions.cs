/*
 * Records diagnostics for a tax binder. The rule classes call its public methods, which set binder
 * and per-return statuses in a BinderDiagnosticsStatus and append results built by
 * TaxDiagnosticResultsFactory. It is also the IReturnConditionsRegistrator the mediator calls back
 * during a module run. PerformExclusions and PerformWarnings store the module name and a message
 * factory in fields before handing control to the mediator, and RegisterExclusion and
 * RegisterWarning resolve message ids through those fields, so those callbacks depend on that
 * order. ErrorsDetected is cleared before each module run and read afterwards.
 */
using System;
using System.Globalization;
using System.Xml.XPath;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	public sealed class BinderDiagnosticsActions : IReturnConditionsRegistrator
	{
        /// <summary>
        /// Builds every DiagnosticResult added here; the setter lets callers swap in another
        /// factory.
        /// </summary>
        TaxDiagnosticResultsFactory _resultsFactory = new TaxDiagnosticResultsFactory();

        public TaxDiagnosticResultsFactory ResultsFactory
        {
            get { return _resultsFactory;   }
            set { _resultsFactory = value; }
        }

		static bool AlwaysSelect(IReturnMediator module)
		{
			return true;
		}

		public IBinderMediator BinderMediator
		{
			get
			{
				return _binderMediator;
			}
		}

		public BinderDiagnosticsStatus DiagnosticsStatus
		{
			get
			{
				return _binderStatus;
			}
		}

		private BinderDiagnosticsActions()
		{ }

		public BinderDiagnosticsActions(IBinderMediator binderMediator, BinderDiagnosticsStatus binderStatus)
		{
			if (binderMediator == null)
			{
				throw new ArgumentNullException("binderMediator");
			}

			if (binderStatus == null)
			{
				throw new ArgumentNullException("binderStatus");
			}

			_binderMediator = binderMediator;
			_binderStatus = binderStatus;
		}

		private void AddMessage(ResultType resultType, string message)
		{
			DiagnosticResult result = ResultsFactory.CreateResult(resultType, message);
			_binderStatus.AddResult(result);
		}

		private void AddMessage(ResultType resultType, string message, string moduleName)
		{
			DiagnosticResult result = ResultsFactory.CreateResult(resultType, message, moduleName);
			_binderStatus.AddResult(result);
		}

		/// <summary>
		/// Asks the mediator for the entry reference by module, form and entry name, then attaches
		/// form and entry identities with their copy numbers, so the result points at one entry
		/// instance.
		/// </summary>
		private void AddMessage(ResultType resultType, string message, string moduleName, string formName, int formCopy, string entryName, int entryCopy)
		{
			string entryReference = _binderMediator.GetEntryRefeence(moduleName, formName, entryName);

			FormId formId = new FormId(formName, formCopy);
			EntryId entryId = new EntryId(entryReference, entryName, entryCopy);

			DiagnosticResult result = ResultsFactory.CreateResult(resultType, message, moduleName, formId, entryId);
			_binderStatus.AddResult(result); 
		}


		/// <summary>
		/// Resolves an id against the factory loaded by the current PerformExclusions or
		/// PerformWarnings run, in the module held in _currentModuleName. A message with both a
		/// positive FormId and a positive EntryId is tied to copy 1 of that form and entry;
		/// otherwise the result names only the module. If the factory yields null, an Error result
		/// naming the id is added, whatever resultType was asked for.
		/// </summary>
		private void AddMessage(ResultType resultType, int messageId)
		{
			DiagnosticMessage exclusion = _messagesFactory[messageId];

			if (exclusion != null)
			{
				if (exclusion.FormId > 0 && exclusion.EntryId > 0)
				{
					string formName;

					// A mediator lookup failure is rethrown as DiagnosticException with the module
					// and ids in its text and the original exception as its inner exception.
					try
					{
						formName = _binderMediator.GetFormName(_currentModuleName, exclusion.FormId);
					}
					catch(Exception e)
					{
						throw new DiagnosticException(string.Format("Can't find form {0}:{1}", _currentModuleName, exclusion.FormId), e);
					}

					string entryName;

					try
					{
						entryName = _binderMediator.GetEntryName(_currentModuleName, exclusion.FormId, exclusion.EntryId);
					}
					catch(Exception e)
					{
						throw new DiagnosticException(string.Format("Can't find entry {0}:{1}:{2}", _currentModuleName, exclusion.FormId, exclusion.EntryId), e);
					}
					AddMessage(resultType, exclusion.Message, _currentModuleName, formName, 1, entryName, 1);
				}
				else
				{
					AddMessage(resultType, exclusion.Message, _currentModuleName);	
				}
			}
			else
			{
				AddMessage(ResultType.Error, string.Format(CultureInfo.InvariantCulture, @"Could not find message for id = {0}", messageId));
			}
		}
		
		#region IDiagnosticsServices Members

		/// <summary>
		/// The mediator calls this back during PerformExclusions; setting ErrorsDetected is what
		/// makes that method mark the return and the binder invalid.
		/// </summary>
		void IReturnConditionsRegistrator.RegisterExclusion(int exclusionId)
		{
			AddMessage(ResultType.Error, exclusionId);
			_binderStatus.ErrorsDetected = true;
		}

		void IReturnConditionsRegistrator.RegisterWarning(int exclusionId)
		{
			AddMessage(ResultType.Warning, exclusionId);
			_binderStatus.WarningsDetected = true;
		}

		/// <summary>
		/// Called back during CheckRestrictedEntries; the message is a fixed English literal, not a
		/// resource from ActionMessages, and the error flag drives the invalidation in that method.
		/// </summary>
		void IReturnConditionsRegistrator.RegisterEntryViolation(string moduleName, string formName, int formCopy, string entryName, int entryCopy)
		{
			AddMessage(ResultType.Error, "This entry should not be filled.", moduleName, formName, formCopy, entryName, entryCopy);
			_binderStatus.ErrorsDetected = true;
		}

		/// <summary>
		/// Informational only: the result has an empty message and no flag is set.
		/// </summary>
		void IReturnConditionsRegistrator.RegisterOverriddendEntry(string moduleName, string formName, int formCopy, string entryName, int entryCopy)
		{
			AddMessage(ResultType.OverriddenInfo, string.Empty, moduleName, formName, formCopy, entryName, entryCopy); 
		}

		void IReturnConditionsRegistrator.RegisterEstimatedEntry(string moduleName, string formName, int formCopy, string entryName, int entryCopy)
		{
			AddMessage(ResultType.EstimatedInfo, string.Empty, moduleName, formName, formCopy, entryName, entryCopy); 
		}

		/// <summary>
		/// Runs the agency's exclusion rules for one return. When no exclusion set exists for this
		/// package and agency, nothing is checked and no status changes. The flag is cleared before
		/// the mediator call, so only errors registered for this return cause it and the binder to
		/// be marked invalid.
		/// </summary>
		public void PerformExclusions(IReturnMediator returnMediator)
		{
			if (returnMediator == null)
			{
				throw new ArgumentNullException("returnMediator");
			}

			_currentModuleName = returnMediator.ModuleName;

			string packageName = _binderMediator.PackageName;
			string agencyId = returnMediator.AgencyId;

            if (DiagnosticMessagesFactory.CanCreateExclusions(packageName, agencyId))
			{
                _messagesFactory = DiagnosticMessagesFactory.CreateExclusions(packageName, agencyId);
				_binderStatus.ErrorsDetected = false;
				_binderMediator.PerformExclusions(_currentModuleName, this);

				if (_binderStatus.ErrorsDetected)
				{
					SetReturnInvalid(returnMediator.ModuleName);
					SetBinderInvalid();
				}
			}
		}

		/// <summary>
		/// Uses the same reset, run and check steps as PerformExclusions, for each return that has
		/// the e-file option enabled; returns without that option are skipped.
		/// </summary>
		public void CheckRestrictedEntries()
		{
			foreach (IReturnMediator returnMediator in _binderMediator)
			{
				if (returnMediator.IsEFileOptionEnabled)
				{
					_binderStatus.ErrorsDetected = false;
					_binderMediator.CheckRestrictedEntries(returnMediator.ModuleName, this);

					if (_binderStatus.ErrorsDetected)
					{
						SetReturnInvalid(returnMediator.ModuleName);
						SetBinderInvalid(); 
					}
				}
			}
		}

		/// <summary>
		/// Loads the warning set for the return's package and agency and lets the mediator report
		/// warnings; the module name is updated only when a warning set exists.
		/// </summary>
		public void PerformWarnings(IReturnMediator returnMediator)
		{
            if (returnMediator == null)
            {
                throw new ArgumentNullException("returnMediator");
            }

			string packageName = _binderMediator.PackageName;
			string agencyId = returnMediator.AgencyId;

            if (DiagnosticMessagesFactory.CanCreateWarnings(packageName, agencyId))
            {
                _messagesFactory = DiagnosticMessagesFactory.CreateWarnings(packageName, agencyId);
                _currentModuleName = returnMediator.ModuleName;
                _binderMediator.PerformWarnings(_currentModuleName, this);
            }
		}

		public void CheckOverriddenEntries()
		{
			_binderMediator.CheckOverriddenEntries(this); 
		}

		public void CheckEstimatedEntries()
		{
			_binderMediator.CheckEstimatedEntries(this); 
		}

		/// <summary>
		/// An invalid authorization puts the binder in Error, which the e-fileable rule tests
		/// before assigning e-file types.
		/// </summary>
		public void CheckPPROption()
		{
			if (!_binderMediator.IsAuthorizationValid)
			{
				_binderStatus.Status = BinderStatus.Error;
				_binderStatus.AddResult(ResultsFactory.CreateResult(ResultType.Error, ActionMessages.UnauthorizedReturn)); 
			}
		}

		public void SetBinderAsUnregistered()
		{
			_binderStatus.Status = BinderStatus.Unregistered;
			// The resource text is used as a format string, with the EFIN as its only argument and
			// the current culture's formatting.
			_binderStatus.AddResult(ResultsFactory.CreateResult(ResultType.Error, String.Format(ActionMessages.UnregisteredReturn, _binderMediator.EFIN))); 
		}

		public void SetBinderAsEFileable()
		{
			_binderStatus.Status = BinderStatus.EFile;
			_binderStatus.AddResult(ResultsFactory.CreateResult(ResultType.Ok, ActionMessages.NoEFileErrors)); 
		}

		/// <summary>
		/// Adds the error result only and leaves Status unchanged, so callers set the binder status
		/// separately.
		/// </summary>
		public void SetBinderAsNotEFileable()
		{
			_binderStatus.AddResult(ResultsFactory.CreateResult(ResultType.Error, ActionMessages.EFileErrorsDetected)); 
		}

		public void SetBinderAsPaper()
		{
			_binderStatus.Status = BinderStatus.Paper;
			_binderStatus.AddResult(ResultsFactory.CreateResult(ResultType.Ok, ActionMessages.PaperReturn));
		}

		public void SetBinderInvalid()
		{
			_binderStatus.Status = BinderStatus.Error;
		}

		/// <summary>
		/// The module name must match a return status, compared case-insensitively; an unknown name
		/// gives null and the next assignment throws NullReferenceException. IsEFileEligible is set
		/// false, which AssignEFileStatus reads to give the return None, and the notice is added as
		/// an Error result with the agency title.
		/// </summary>
		public void SetAccepted(string moduleName)
		{
			ReturnDiagnosticsStatus returnStatus = _binderStatus.GetReturnStatus(moduleName);
			returnStatus.EFileStatus = EFileStatusType.Accepted;
			returnStatus.IsEFileEligible = false;

			string agencyTitle = _binderMediator[moduleName].AgencyTitle;
			DiagnosticResult result = ResultsFactory.CreateResult(ResultType.Error, String.Format(ActionMessages.AcceptedReturn, agencyTitle), moduleName);
			_binderStatus.AddResult(result);
		}

		/// <summary>
		/// Same steps as SetAccepted, but for a pending return, using the Pending status and the
		/// pending message.
		/// </summary>
		public void SetPending(string moduleName)
		{
			ReturnDiagnosticsStatus returnStatus = _binderStatus.GetReturnStatus(moduleName);
			returnStatus.EFileStatus = EFileStatusType.Pending;
			returnStatus.IsEFileEligible = false;

			string agencyTitle = _binderMediator[moduleName].AgencyTitle;
			DiagnosticResult result = ResultsFactory.CreateResult(ResultType.Error, String.Format(ActionMessages.PendingReturn, agencyTitle), moduleName);
			_binderStatus.AddResult(result);
		}

		/// <summary>
		/// Turns e-filing off for one return without adding a result; SetEFileNotAvailable adds the
		/// visible notice on top of this.
		/// </summary>
		public void SetEFileDisabled(string moduleName)
		{
			ReturnDiagnosticsStatus returnStatus = _binderStatus.GetReturnStatus(moduleName);
			returnStatus.EFileType = TargetEFileType.None;
			returnStatus.IsEFileEligible = false;
		}


		public void SetEFileNotAvailable(string moduleName)
		{
			SetEFileDisabled(moduleName);
			
			string agencyTitle = _binderMediator[moduleName].AgencyTitle;
			DiagnosticResult result = ResultsFactory.CreateResult(ResultType.Ok, String.Format(ActionMessages.EFileOptionNotAvailable, agencyTitle), moduleName);
			_binderStatus.AddResult(result);
		}

		public void SetReturnInvalid(string moduleName)
		{
			ReturnDiagnosticsStatus returnStatus = _binderStatus.GetReturnStatus(moduleName);
			returnStatus.IsValid = false;
			returnStatus.EFileType = TargetEFileType.None;

		}

		public void SetFederalEFileNotMade()
		{
			DiagnosticResult result = ResultsFactory.CreateResult(ResultType.Error, ActionMessages.FederalEFileNotMade);
			_binderStatus.AddResult(result);
		}

		public void SetNoStateReturnsAvailable()
		{
			DiagnosticResult result = ResultsFactory.CreateResult(ResultType.Error, ActionMessages.NoStateReturnsAvailable);
			_binderStatus.AddResult(result);
		}

		/// <summary>
		/// Chooses a target e-file type for each return and returns true when at least one return
		/// is eligible. A binder in Error, Paper or Unregistered status throws DiagnosticException,
		/// so callers must check Status first.
		/// </summary>
		public bool AssignEFileStatus()
		{
			if (_binderStatus.Status == BinderStatus.Error)
			{
				throw new DiagnosticException("Cannot assign e-file type to invalid binder.");   
			}

			if (_binderStatus.Status == BinderStatus.Paper)
			{
				throw new DiagnosticException("Cannot assign e-file type to binder marked as paper.");   
			}

			if (_binderStatus.Status == BinderStatus.Unregistered)
			{
				throw new DiagnosticException("Cannot assign e-file type to unregistered binder.");   
			}

			bool hasEFile = false;

			foreach (ReturnDiagnosticsStatus returnStatus in _binderStatus)
			{
				if (returnStatus.IsEFileEligible)
				{
					hasEFile = true;
					string agencyId = _binderMediator[returnStatus.ModuleName].AgencyId;

                    // This test comes first: a return that matches either condition is filed
                    // standalone whatever its state properties say.
                    if (TaxUtilities.IsMISBTEFile(_binderMediator.PackageName, agencyId) 
                        || TaxUtilities.IsBusinessState(_binderMediator.PackageName, agencyId))
					{
						returnStatus.EFileType = TargetEFileType.StandAloneState;
					}
					else if (!TaxUtilities.IsFederalAgency(agencyId))
					{
						// Other state returns take their type from state properties looked up by
						// module name. For example, with StateOnlyAllow true and
						// StateOnlyNonResidentAllow false, a nonresident return gets FederalState
						// and a resident one gets FederalStateOnly; with StateOnlyAllow false the
						// return gets FederalState.
						StateProperties stateProperties = StateCapabilitiesFactory.GetStateProperties(returnStatus.ModuleName);
						
						if (stateProperties.TargetEfileType == TargetEFileType.StandAloneState)
						{
							returnStatus.EFileType = TargetEFileType.StandAloneState;
						}
						else if(stateProperties.StateOnlyAllow)
						{
							StateResidency residency = _binderMediator[returnStatus.ModuleName].Residency;

							if ( TaxUtilities.IsNonResidentState(residency) && !stateProperties.StateOnlyNonResidentAllow)
							{
								returnStatus.EFileType = TargetEFileType.FederalState;
							}
							else
							{
								returnStatus.EFileType = TargetEFileType.FederalStateOnly;
							}
						}
						else
							returnStatus.EFileType = TargetEFileType.FederalState;
					}
					else
					{
						returnStatus.EFileType = TargetEFileType.Federal;
					}
				}
				else
				{
					// Ineligible returns are set to None, so every return leaves this method with
					// a type assigned.
					returnStatus.EFileType = TargetEFileType.None;
				}
			}

			return hasEFile;
		}

		#endregion

		private BinderDiagnosticsStatus _binderStatus;
		private IBinderMediator _binderMediator;
		/// <summary>
		/// Module of the current PerformExclusions or PerformWarnings run; read by
		/// AddMessage(ResultType, int) while the mediator calls back.
		/// </summary>
		private string _currentModuleName;
		/// <summary>
		/// Message set for that run, replaced by each call that finds one; id lookups during
		/// callbacks go through it.
		/// </summary>
		private DiagnosticMessagesFactory _messagesFactory;
	}
}
