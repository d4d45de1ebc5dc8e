using System;
using System.Collections.Generic;
using System.Globalization;
using FenteDor.Forms.Core;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Engine {

	/// <summary>
	/// DataResolver for referenced binder items.
	/// </summary>
	public sealed class DataResolver {

		/// <summary>
		/// Binder to resolve against.
		/// </summary>
		private Binder _binder;

		/// <summary>
		/// Resolve the entry copy.
		/// </summary>
		/// <param name="copy">The requested copy.</param>
		/// <returns>Resolved copy.</returns>
		private static int ResolveEntryCopy(int copy) {
			// Copy numbers start at 1, so 0 or a negative value means the first copy.
			if(copy < 1) {
				return 1;
			}
			return copy;
		}
		/// <summary>
		/// Resolve the entry type.
		/// </summary>
		/// <param name="entryReference">Entry reference.</param>
		/// <returns>Type of entry.</returns>
		private static TypeCode ResolveEntryType(ElementReference entryReference) {
			return ResolveEntryType(entryReference.PackageId, entryReference.ModuleId, entryReference.FormId, entryReference.EntryId);
		}

		/// <summary>
		/// Resolve the entry type.
		/// </summary>
		/// <param name="packageId">Package.</param>
		/// <param name="moduleId">Module.</param>
		/// <param name="formId">Form.</param>
		/// <param name="entryId">Entry.</param>
		/// <returns>Entry value.</returns>
		private static TypeCode ResolveEntryType(int packageId, int moduleId, int formId, int entryId) {
			return StaticDataManager.GetEntryType(packageId, moduleId, formId, entryId);
		}

		/// <summary>
		/// Create a default CalulationDataValue
		/// </summary>
		/// <param name="typeCode">Type code of data.</param>
		/// <returns>Empty data value based on the specified type code.</returns>
		private CalculationDataValue GetDefaultDataValue(TypeCode typeCode) {
			return CalculationDataValue.CreateEmptyValue(typeCode);
		}

		/// <summary>
		/// Handle looking for entry attribute field.
		/// </summary>
		/// <param name="entryReference">Entry reference.</param>
		/// <param name="attributeName">Name of attribute field.</param>
		/// <returns>Attribute entry value.</returns>
		private object GetEntryReferenceAttribute(ElementReference entryReference, string attributeName) {
			// Attribute names are matched case-sensitively, so only these upper-case names are
			// accepted.
			Entry entry = _binder.GetElement<Entry>(entryReference);
			string attName = attributeName;
			switch(attName) {
				case "CALCACTIVE":
					return entry.IsCalcActive;
				case "CANSELFOVERRIDE":
					return entry.IsSelfOverrideEnabled;
				case "ISEMPTY":
					return entry.IsEmpty;
				case "OVERRIDDEN":
					return entry.IsOverridden;
				default:
					break;
			}
			// Reached for any name not in the switch; unknown names throw instead of returning
			// null.
			throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Cannot handle entry attribute '{0}'", attributeName));

		}

		/// <summary>
		/// Only ISVALID and OVERRIDDEN are writable. newValue must be a bool, or the cast throws.
		/// </summary>
		private void SetEntryReferenceAttribute(ElementReference entryReference, string attributeName, object newValue) {
			Entry entry = _binder.GetElement<Entry>(entryReference);
			string attName = attributeName;
			switch(attName) {
				case "ISVALID":
					entry.IsValid = (bool)newValue;
					return;
				case "OVERRIDDEN":
					entry.SetOverrideStatus((bool)newValue, true);
					return;
				default:
					break;
			}
			throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Cannot handle entry attribute '{0}'", attributeName));

		}

		/// <summary>
		/// Handle looking for form attribute field.
		/// </summary>
		/// <param name="reference">Form reference.</param>
		/// <param name="attributeName">Name of attribute field.</param>
		/// <returns>Attribute form value.</returns>
		private object GetFormReferenceAttribute(ElementReference reference, string attributeName) {
			string attName = attributeName;
			switch(attName) {
				case "ISLOADED":
					// Load state is checked on copy 1 only, whatever copy the reference names.
					return _binder.IsFormLoaded(reference.ModuleId, reference.FormId, 1);
				case "NUMBERCOPIES":
					// Counts every copy of the form, ignoring the copy number in the reference.
					return _binder.GetFormCopies(reference.ModuleId, reference.FormId).Count;
				default:
					break;
			}
			throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Cannot handle entry attribute '{0}'", attributeName));
		}

		/// <summary>
		/// Compute every entry of the referenced forms.
		/// </summary>
		/// <param name="locations">Forms to compute.</param>
		private void DoComputeForms(params ElementReference[] locations) {
			foreach(ElementReference location in locations) {
				var form = _binder.GetElement<Form>(location);
				// References that resolve to no form are skipped silently.
				if(form != null) {
					foreach(Entry entry in form) {
						entry.Compute();
					}
				}
			}

		}
		#region Constructors
		/// <summary>
		/// Create a DataResolver for this instance of Binder.
		/// </summary>
		/// <param name="binder">The binder to use for resolving referenced forms(original or spawned).</param>
		internal DataResolver(Binder binder) {
			_binder = binder;
		}

		#endregion Constructors

		/// <summary>
		/// Get an entry value without form logic applied.
		/// </summary>
		/// <param name="entryReference">Entry reference.</param>
		/// <param name="calcContext">Calculation context.</param>
		/// <returns>Calculation result.</returns>
		private CalculationDataValue GetEntryResultValueNoFormLogic(ElementReference entryReference, CalculationContext calcContext) {
			var resultEntry = _binder.GetEntry(entryReference);
			bool resultEntryNull = resultEntry == null;
			
			if(!resultEntryNull && calcContext != null) {
				// An entry that exists but cannot carry into the calling location is treated as
				// missing, so the caller sees an empty value.
				resultEntryNull = !Form.CanCarryValue(_binder, entryReference, calcContext.Reference);
			}

			if(resultEntryNull) {
				// The empty value still has the entry's static type, so callers get 0, empty
				// string or false of the right kind.
				return CalculationDataValue.CreateEmptyValue(StaticDataManager.GetEntryType(_binder.PackageId, entryReference.ModuleId, entryReference.FormId, entryReference.EntryId));
			}

			return resultEntry.GetCalculationDataValue();
		}

		private CalculationDataValue GetEntryResultValueNoFormLogic(int moduleId, int formId, int formCopy, int entryId, int entryCopy, CalculationContext calcContext) {
			ElementReference newRef = ElementReference.CreateInstance(_binder.PackageId, moduleId, formId, formCopy, entryId, entryCopy);
			return this.GetEntryResultValueNoFormLogic(newRef, calcContext);
		}

		private CalculationDataValue GetEntryResultValue(int moduleId, int formId, int formCopy, int entryId, int entryCopy, CalculationContext calcContext, CalculationConstraint constraint) {
			CalculationDataValue result = null;
			switch(constraint) {
				case CalculationConstraint.UseExistingCopyNumbers:
					// Copy 0 means no copy was named. The form logic then picks the copy and may
					// sum across spawned copies.
					if(formCopy == 0) {
						// It's a "regular" form - do the business
						result = GetEntryResultValueWithFormLogic(moduleId, formId, entryId, calcContext);
					} else {
						// An explicit form copy with no entry copy reads entry copy 1.
						if(entryCopy < 1) {
							entryCopy = 1;
						}
						result = GetEntryResultValueNoFormLogic(moduleId, formId, formCopy, entryId, entryCopy, calcContext);
					}
					break;
				case CalculationConstraint.UseContextCopyNumbers:
					// This branch needs a calcContext; a null context throws here.
					var contextRef = calcContext.Reference;
					var revisedFormCopy = contextRef.FormCopy;
					var fsd = StaticDataManager.GetFormStaticData(_binder.PackageId, moduleId, formId);
					// A non-spawnable form has only copy 1, so the context's copy number cannot
					// apply.
					if(!fsd.IsSpawnable) {
						// Not possible, but we will try to be nice.
						revisedFormCopy = 1;
					} else if(calcContext.HasParentContext) {
						// Attempt to resolve the form copy directly...
						// Build a reference that represents Form location, without copy number.
						var parentRef = ElementReference.Create(_binder.PackageId, moduleId, formId);
						// The parent context's copy is used only when the parent is this same
						// form. Otherwise the current context's copy is kept.
						if(calcContext.ParentContext.Reference.IsSameForm(parentRef)) {
							revisedFormCopy = calcContext.ParentContext.Reference.FormCopy;
						}
					}
					// The entry copy comes from the context, not from the requested reference.
					result = GetEntryResultValueNoFormLogic(moduleId, formId, revisedFormCopy, entryId, contextRef.EntryCopy, calcContext);
					break;
			}
			return result;
		}

		#region GetEntryResultValueWithFormLogic and related methods

		private CalculationDataValue GetEntryResultValueWithFormLogic(int moduleId, int formId, int entryId, CalculationContext calcContext) {

			// Step 1: Figure out which form to use?
			var incomingDependentRef = ElementReference.Create(_binder.PackageId, moduleId, formId, entryId);
			// Copies above 1 are honoured only when the context is on this form and the form is
			// spawnable. Any other case reads copy 1.
			int requestedCopy = calcContext.Reference.FormCopy;
			if(requestedCopy > 1) {
				// Is this the dependent form?
				if(!calcContext.Reference.IsSameForm(incomingDependentRef)) {
					// No match... reset to 1.
					requestedCopy = 1;
				} else {
					// But maybe the form is not spawnable...it happens.
					var fsd = StaticDataManager.GetFormStaticData(_binder.PackageId, moduleId, formId);
					if(!fsd.IsSpawnable) {
						requestedCopy = 1;
					}
				}
			}
		 // When the form was never created, the default typed value is returned rather than an
		 // error.
		 var contextForm = _binder.GetForm(moduleId, formId, requestedCopy);
		 
		 // Step 2: Form may exist, may not exist.  Bail if it doesn't.
		 if(contextForm == null) {
				// Missing contextForm - carry on!
				return GetDefaultDataValue(ResolveEntryType(_binder.PackageId, moduleId, formId, entryId)); 
			}

			// OK...so we have a contextForm.
			// On to business...
			Entry checkEntry = contextForm.GetEntry(entryId, 1);
			// A created form missing one of its entries breaks the static data, so this fails
			// loudly.
			if(checkEntry == null) {
				throw new EngineException("GetEntryResultValueWithFormLogic:  Did not find entry for m/f/e = {0}/{1}/{2}",moduleId,formId,entryId);
			}
			int requestedEntryCopy = ResolveEntryCopy(calcContext.Reference.EntryCopy);
			// requestedEntryCopy is always at least 1 after ResolveEntryCopy, so only IsSpawnable
			// decides.
			if(checkEntry.IsSpawnable && requestedEntryCopy >0) {
				checkEntry = contextForm.GetEntry(entryId, requestedEntryCopy);
			}

			// Step 3: Entry sources...
			if(contextForm.IsSupporting) {
				// So, for a supporting form, we need to give the dependent the value it needs.
				// Get the module.
				return InternalGetEntryValueDependentForm(_binder.Package.GetModule(moduleId), contextForm, checkEntry, calcContext);

			} else if(!contextForm.IsSpawnable) {
				// A non-spawnable form has a single value to return.
				return checkEntry.GetCalculationDataValue();
			} else {
				// Strings and booleans cannot be summed, so the copy already chosen is returned as
				// is.
				if(checkEntry.EntryType == TypeCode.String || checkEntry.EntryType == TypeCode.Boolean) {
					return checkEntry.GetCalculationDataValue();
				}
				// A calculation on this same form reads its own copy and does not get a total
				// across copies.
				if(checkEntry.Reference.IsSameForm(calcContext.Reference)) {
					// Yes, it is.  Find your copy.
					ElementReference r = calcContext.Reference;
					// This reads the context's form copy, which may differ from requestedCopy
					// chosen above.
					checkEntry = _binder.GetEntry(moduleId, formId, r.FormCopy, entryId, requestedEntryCopy);
					return checkEntry.GetCalculationDataValue();
				} else {
					// Spawnable.  Dependent needs total sum of all entries.
					return this.InternalGetEntryValueSpawnableForm(_binder.Package.GetModule(moduleId), contextForm, checkEntry);
				}
			}
		}
		/// <summary>
		/// Sums the entry across every copy of the form in the module. Missing values add as
		/// whatever AsDouble gives, and no copies yields 0.
		/// </summary>
		private CalculationDataValue InternalGetEntryValueSpawnableForm(Module module, Form form, Entry entry) {
			if(!form.IsSpawnable) {
				throw new EngineException("InternalGetEntryValueSpawnableForm called with non-spawnable form {0}", form.Name);
			}
			if(entry == null) {
				throw new EngineException("InternalGetEntryValueSpawnableForm called with null entry value on form {0}", form.Name);
			}
			double runningTotal = 0.0d;
			var formCopies = module.GetFormCopies(form.Id);
			foreach(var f in formCopies) {
				// Each copy is assumed to hold the entry; a null here throws.
				var thisEntryFromThisFormCopy = f.GetEntry(entry.Id);
				var valueForThisEntry = thisEntryFromThisFormCopy.AsDouble;
				runningTotal += valueForThisEntry;
			}
			return new CalculationDataValue(runningTotal);
		}
	
		private CalculationDataValue InternalGetEntryValueDependentForm(Module module, Form form, Entry entry, CalculationContext context) {

      // This branch handles a supporting form read from one of its own entries. It returns that
      // copy's value and never sums.
      if(entry.Reference.IsSameForm(context.Reference)) {
				var dependentEntryReference = context.Reference;
				var dependentForm = module.GetForm(form.Id, dependentEntryReference.FormCopy);
        var entryCopy = entry.Copy;
				// Entry copy falls back to the entry itself, then the context, then 1.
				if(entryCopy < 1)  {
					entryCopy = dependentEntryReference.EntryCopy;
					if(entryCopy <1) {
						entryCopy = 1;
					}
				}

				// If the entry specifies a copy, then the user wants the value on that copy.
				return dependentForm.GetEntry(entry.Id,entryCopy).GetCalculationDataValue();
			} else {
				// Get the full affected form.
				var dependentEntryReference = context.Reference;
        // Uses the context's form id, so this is the dependent form being calculated, not the
        // supporting form.
        var dependentForm = module.GetForm(dependentEntryReference.FormId, dependentEntryReference.FormCopy);
        
        
				// A non-spawnable supporting form gives a value only when it can carry to the
				// destination, or when its parent is the dependent form.
				if(!form.IsSpawnable) {	
					// The ONLY way to get a value on this calculation is if parent or fully-shared parent.
					if(Form.CanCarryValue(_binder, form.Reference, context.Reference)) {
						// "Normal case"
						if(entry.IsSpawnable) { 
							if(entry.EntryType == TypeCode.Boolean || entry.EntryType == TypeCode.String) {
								// For one form, the Other path returns its value and the Numeric
								// path sums its entry copies.
								return InternalGetEntryValueDependentSpawnableFormOther(new Form[] { form }, entry);
							} else {
								return InternalGetEntryValueDependentSpawnableFormNumeric(new Form[] { form }, entry);
							}
						} 
            else {
							// If the form is not spawnable, it's an original, so just grab the value out of the form and return it.
							return entry.GetCalculationDataValue();
						}
					}
					else if(form.ParentForm == dependentForm) {
						// Grandfathered
						return entry.GetCalculationDataValue();
					}
					// Fallthrough - return default value
				} else {
					// Spawnable.
					var formCopies = new List<Form>(module.GetFormCopies(form.Id));
					// Restrict to forms that can carry to destination.
          formCopies = this.FilterForEligableForms(formCopies, context.Reference);
					if(entry.EntryType == TypeCode.Boolean || entry.EntryType == TypeCode.String) {
						return InternalGetEntryValueDependentSpawnableFormOther(formCopies, entry);
					} else {
						return InternalGetEntryValueDependentSpawnableFormNumeric(formCopies, entry);
					}
				}
			}
			// Reached when a non-spawnable form cannot carry and has a different parent. The
			// caller gets an empty value of the entry's type.
			return CalculationDataValue.CreateEmptyValue(entry.EntryType);
		}

		private List<Form> FilterForEligableForms(List<Form> formList, ElementReference destination) {
			// Returns a new list; the module's copy list is not modified.
			return formList.FindAll(item => Form.CanCarryValue(_binder,item.Reference, destination));
		}

		private CalculationDataValue InternalGetEntryValueDependentSpawnableFormOther(IList<Form> forms, Entry entry) {
			// Non-numeric values cannot be combined, so the first eligible form wins. Order
			// follows the module's copy list.
			if(forms.Count > 0) {
				var form = forms[0];
				var formEntry = form.GetEntry(entry.Id);
				return formEntry.GetCalculationDataValue();
			} else {
				return CalculationDataValue.CreateEmptyValue(entry.EntryType);	// Ok, so this will be String.Empty for the caller. 
			}
		}
		
		private CalculationDataValue InternalGetEntryValueDependentSpawnableFormNumeric(IEnumerable<Form> formList, Entry entry) {
			// Step 1: Now that we have the list of forms, sum all entries of the correct type...
			double result = 0.0d;
			// Spawnable entries have several rows per form, and every row of every form is added.
			// For example, 2 forms with rows 10+5 and 7 give 22.
			if(entry.IsSpawnable) {
				// Sum each form's value; there can be multiple copies of the entries and we should get them all.
				foreach(var form in formList) {
					// Get all entry copies for the form.
					var entryCopies = form.GetEntryCopies(entry.Id);
					foreach(var entryCopy in entryCopies) {
						var ds = entryCopy.AsDouble;
 						result += ds;
					}
				}
			} else {
				// One entry per form.  Sum them.
				foreach(var form in formList) {
					// Non-spawnable entries have one value per form, and each form adds that
					// single value.
					var formEntry = form.GetEntry(entry.Id);
					var ds = formEntry.AsDouble;
					result += ds;
				}
			}
			return new CalculationDataValue(result);
		}
		#endregion

		/// <summary>
		/// Binder used to resolve.
		/// </summary>
		public Binder Binder {
			get {
				return _binder;
			}
		}

		/// <summary>
		/// Create a default CalulationDataValue
		/// </summary>
		/// <param name="entryReference">entry reference.</param>
		/// <returns>Empty data value.</returns>
		public CalculationDataValue GetDefaultDataValue(ElementReference entryReference) {
			// Type comes from static data, so this works even when no such entry has been created.
			return CalculationDataValue.CreateEmptyValue(DataResolver.ResolveEntryType(entryReference));
		}

		/// <summary>
		/// "Resolve" the context to an entry on an existing form.
		/// </summary>
		/// <param name="context">Calculation context.</param>
		public void ResolveContext(CalculationContext context) {
			if(context == null) {
				throw new ArgumentNullException("context");
			}
			// A context is resolved once; later calls keep the Form and Entry found the first
			// time.
			if(context.ContextResolved) {
				// Bail out.
				return;
			}
			// The context may be resolved.
			ElementReference refer = context.Reference;
			// Either an entry reference or an instance reference is accepted. Anything else cannot
			// name an entry.
			if(!refer.IsEntryElement && !refer.IsInstanceReference) {
				throw new EngineException("CalculationContext contains a reference that is not to an entry: {0}", refer.ToString("I"));
			}

			// Form and Entry are set before the null checks, so on failure the context may keep a
			// null Form or Entry.
			context.Form = _binder.GetForm(refer.ModuleId, refer.FormId, refer.FormCopy);
			if(context.Form == null) {
				throw new EngineException("Unable to resolve the CalculationContext {0} to an existing Form Instance.", refer.ToString("N"));
			}
			context.Entry = context.Form.GetEntry(refer.EntryId, refer.EntryCopy);
			if(context.Entry == null) {
				throw new EngineException("Unable to resolve the CalculationContext {0} to an existing Entry Instance.", refer.ToString("N"));
			}
		}

		public CalculationDataValue GetDataValue(ElementReference reference, CalculationContext calcContext, CalculationConstraint constraint) {

            if (reference == null) {
                throw new ArgumentNullException("reference");
            }

			// The reference's own copy numbers are passed on, and the constraint decides whether
			// they or the context's are used.
			return this.GetEntryResultValue(reference.ModuleId, reference.FormId, reference.FormCopy, reference.EntryId, reference.EntryCopy, calcContext, constraint);
		}

		
		/// <summary>
		/// Get an element against a reference.
		/// </summary>
		/// <param name="reference">Element reference.</param>
		/// <returns>Element.</returns>
		public T GetElement<T>(ElementReference reference) where T : BinderElement {
			return _binder.GetElement<T>(reference);
		}

		/// <summary>
		/// Return an element based on a reference.
		/// </summary>
		/// <param name="reference">Element reference.</param>
		/// <returns>BinderElement.</returns>
		public BinderElement GetDataReference(ElementReference reference) {
			return _binder.GetElement<BinderElement>(reference);
		}

		/// <summary>
		/// Return a count of copies, given a reference.
		/// </summary>
		/// <param name="reference">Reference to find number of copies for.</param>
		/// <returns>Count of copies.</returns>
		public int GetDataReferenceCopyCount(Object reference) {
			// A reference is resolved to its element and then counted by element type below.
			if(reference is ElementReference) {
				var element = _binder.GetElement<BinderElement>((ElementReference)reference);
				return GetDataReferenceCopyCount(element);
			}
			if(reference is Package) {
				// Packages and modules exist once.
				return 1;
			} else if(reference is Module) {
				return 1;
			} else if(reference is Form) {
				var r = ((Form)reference).Reference;
				var lst = _binder.GetFormCopies(r.ModuleId, r.FormId);
				return lst.Count;
			} else if(reference is Entry) {
				var r = ((Entry)reference).Reference;
				var f = _binder.GetForm(r.ModuleId, r.FormId, r.FormCopy);
				// Counts the entry's copies within the one form copy the entry belongs to.
				var lst = f.GetEntryCopies(r.EntryId);
				return lst.Count;
			}
			// Unknown types, including null, count as 0.
			return 0;
		}

		/// <summary>
		/// Divine if a reference exists.
		/// Updated: previously only checked to see if reference was a form.
		/// This was changed so that if a nonexistent entry had a reference that
		/// pointed to that entry it would return that the entry doesn't exist.
		/// Also, when this method is called the first time we erroneously return 
		/// that the form exists even though we may have updated the data model and 
		/// marked it as a non existent.
		/// </summary>
		/// <param name="reference">Reference type to check.</param>
		/// <param name="callingLocation">Calling the method.</param>
		/// <returns>Count of existing form rows; 0 if none exist.</returns>
		public int Exists(ElementReference reference, ElementReference callingLocation) {
			int returnValue = 0;
			// Only form references are counted; entry and other references always return 0.
			if(reference.IsFormElement) {
				var l = this._binder.GetFormCopies(reference.ModuleId, reference.FormId);
				// If no copy exists but the form's exists-if rule holds, copy 1 is created and
				// counted once. The list l was read before the add, so the loop below does not see
				// the new form.
				if(l.Count == 0 && _binder.GetFormExistsIfResult(reference.ModuleId,reference.FormId,1)) {
					_binder.AddForm(reference.ModuleId, reference.FormId, null);
					returnValue += 1;
				}

				/* This loop evaluates Exists on a form but since a previous value may exist 
				 * for a form that now does not exist, the form is updated to reflect the 
				 * new existence value.  Therefore if a form previously existed then once 
				 * the previous calculation results are not longer available, the form is 
				 * listed as but exists() now returns false
				 */
				foreach(Form f in l) {
					// Status follows the current exists-if result. A form that no longer exists
					// becomes Unused, and one that exists again moves out of Unused.
					var exists = f.ExistsIf;
					if (!exists) {
						f.Status = FormStatus.Unused;
					}
					else {
						if (f.Status == FormStatus.Unused) {
							f.Status = FormStatus.Incomplete;
						}
					}

					var statementCount = 0;
					var countedStatus = f.Status;
					if(f.IsStatement) {
						var statement = (Statement)f;
						// callingLocation must name an existing form, or destinationForm is null
						// and this throws.
						var destinationForm = _binder.GetForm(callingLocation.ModuleId,callingLocation.FormId,callingLocation.FormCopy);
						if(Form.CanCarryValue(_binder, statement.Reference, destinationForm.Reference)){
							statementCount = statement.GetAllStatementRows();
							// Marked stale after its rows are counted, so the statement is
							// refreshed later.
							statement.Status = FormStatus.Stale;
						}
					}

					/* You aren't counting if your status is any of these. 
					 * Wait until it has some value
					 */
					if( countedStatus == FormStatus.Complete || countedStatus == FormStatus.Incomplete) {
						// If not statement, count the form.
						if(!(f.IsStatement || f.IsWorksheet)) {
							// An ordinary form adds 1 per copy.
							returnValue +=1;
						}
						else {
							/*
							 * returnValue = returnvalue + 1 Corresponds to the form header row.
							 * BUT we replace that with the +2 on statementCount.
							 * For each StatementCount 'row', which is actually a form block,
							 * the value respresented 2 textbox (dataValueContainers) that show
							 * in the statement row.  
							 */
							returnValue += statementCount+2;
						}
					}
				}

			}
			return returnValue;
		}

		/// <summary>
		/// Perform a named action on the given references.
		/// </summary>
		/// <param name="actionName">Name of action to perform.</param>
		/// <param name="references">Reference list</param>
		public void PerformDataReferenceAction(string actionName, params ElementReference[] references) {
			// Action names are matched case-sensitively; any unknown name throws.
			switch(actionName) {
				case "COMPUTEFORM":
					DoComputeForms(references);
					return;
				default:
					break;
			}
			string msg = string.Format(
															 CultureInfo.InvariantCulture, "Cannot handle action '{0}'", actionName);
			throw new ArgumentException(msg);
		}

		#region DataReferenceExistsFunctions 

		/// <summary>
		/// Get an attribute field from a reference.
		/// </summary>
		/// <param name="reference">Entry or form reference.</param>
		/// <param name="attributeName">Name of the attribute.</param>
		/// <returns>Attribute value.</returns>
		public object GetDataReferenceAttribute(ElementReference reference, string attributeName) {
			if(reference == null) {
				throw new ArgumentNullException("reference");
			}
			// The entry check comes first, so a reference that is both entry and form is treated
			// as an entry.
			if(reference.IsEntryElement) {
				return GetEntryReferenceAttribute(reference, attributeName);
			}
			if(reference.IsFormElement) {
				return GetFormReferenceAttribute(reference, attributeName);
			}

			throw new ArgumentException(string
			  .Format(CultureInfo.InvariantCulture, "Unable to retrieve '{1}' for input Reference {0}.", reference.ToString("N"), attributeName));
		}

		/// <summary>
		/// Set an attribute field in a reference.
		/// </summary>
		/// <param name="reference">Reference to where the attribute will be set.</param>
		/// <param name="attributeName">Name of the attribute.</param>
		/// <param name="newValue">Value to set.</param>
		public void SetDataReferenceAttribute(ElementReference reference, string attributeName, Object newValue) {
			if(reference == null) {
				throw new ArgumentNullException("reference");
			}
			if(reference.IsEntryElement) {
				SetEntryReferenceAttribute(reference, attributeName, newValue);
				return;
			}
			// Form-level attributes cannot be set; only entry references are accepted.
			throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Cannot handle attributes for Reference [{0}]", reference.ToString("N")));
		}

		/// <summary>
		/// Check whether a value can be carried between two references.
		/// </summary>
		/// <param name="dependent">first reference element.</param>
		/// <param name="parent">second reference element.</param>
		/// <returns>true if the value can be carried; else false.</returns>
		public bool CanCarryValue(ElementReference dependent, ElementReference parent) {
			return Form.CanCarryValue(_binder, dependent, parent);
		}
		#endregion
	}
}
