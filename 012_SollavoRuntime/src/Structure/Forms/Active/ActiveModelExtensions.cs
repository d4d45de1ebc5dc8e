/*
 * Extension methods over the active formset model (cells, sheets, forms and formsets) for naming
 * cells, looking up uniform ids, parsing and evaluating references and formulas, reading and
 * writing cell values and named secondary value slots, resolving references to sheets or cells,
 * and dumping formulas to CSV. Most methods reach the owning formset from the element and work
 * through its ParsingHost, ReferenceCreator or ReferenceResolver. Overloads that take a string
 * position parse it with MatrixPos.Parse and then call the MatrixPos overload. The naming methods
 * set DataBindingName before calling UpdateDataBinding, so the refresh sees the new binding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Matrix;
using Sollavo.Core.Serialization;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Formulas;
using Sollavo.Runtime.Calculation.Formulas.Static;
using Sollavo.Runtime.Calculation.Reference;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Active.Standard;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Static;
using Sollavo.Runtime.Structure.Forms.Static.Standard;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values;

namespace Sollavo.Runtime.Structure.Forms.Active
{
	using Parser = Sollavo.Runtime.Parser.Parser;

	/// <summary>
	/// The class holds no state, so every method acts only on its arguments and the model objects
	/// reachable from them.
	/// </summary>
	public static class ActiveModelExtensions
	{
		#region IActiveCell

		/// <summary>
		/// The value is stored as its raw value, paired with the cell's own formset.
		/// </summary>
		public static void SetUserEntry(this IActiveCell cell, RuntimeValue value)
		{
			cell.UserEnterValue(cell.Formset, value.RawValue);
		}

		/// <summary>
		/// A cell with no data-binding id gives an empty string rather than null, so callers can
		/// test for an unnamed cell with string.IsNullOrEmpty.
		/// </summary>
		public static string GetCellName(this IActiveCell cell)
		{
			IUniformId bindingId = cell.CalcCell.DataBindingName;
			if (bindingId == null) return string.Empty;
			return bindingId.Segment.GetValue<string>();
		}
		/// <summary>
		/// Gets or creates (second argument true) the named reference in the NamedReferences of the
		/// calc cell's grandparent and points it at a matrix-cell reference built from the cell's
		/// parent id and its own id. The cell is then bound to that named reference's id, and
		/// UpdateDataBinding runs last so it picks up the new binding.
		/// </summary>
		public static void SetCellName(this IActiveMatrixCell cell, string name)
		{
			var spComp = cell.CalcCell.Parent.Parent.NamedReferences.GetItem(name, true);
			spComp.Reference = cell.Formset.ReferenceCreator.CreateMatrixCellReference
				(cell.UniformId.Parent, cell.UniformId, true, true);
			cell.CalcCell.DataBindingName = spComp.UniformId;
			cell.UpdateDataBinding();
		}

		#endregion

		#region ActiveForm IReferenceCreators


		/// <summary>
		/// All three ReferenceCreator overloads return the same formset-wide creator, so forms,
		/// sheets and cells in one formset share one reference factory.
		/// </summary>
		public static IReferenceCreator ReferenceCreator(this IActiveForm form)
		{
			return form.Formset.ReferenceCreator;
		}

		public static IReferenceCreator ReferenceCreator(this IActiveSheet sheet)
		{
			return sheet.Formset.ReferenceCreator;
		}

		public static IReferenceCreator ReferenceCreator(this IActiveCell cell)
		{
			return cell.Formset.ReferenceCreator;
		}

		/// <summary>
		/// Passes cell.UniformId as both the first and second id, whereas SetCellName passes the
		/// parent id first.
		/// </summary>
		public static IReference ToMatrixCellReference(this IActiveCell cell)
		{
			return cell.Formset.ReferenceCreator.CreateMatrixCellReference
				(cell.UniformId, cell.UniformId, true, true);
		}

		#endregion

		#region SetPrimaryNamedReference

		public static void SetPrimaryNamedReference(this IActiveCell cell, INamedReference reference)
		{
			// The named reference id becomes a static-model id relative to this cell's uniform id
			// before it is stored as the binding name.
			var staticRef = StaticModelReferenceCreator.ToStaticModelId(reference.UniformId, cell.UniformId);
			cell.CalcCell.DataBindingName = staticRef;
			cell.UpdateDataBinding();
		}

		#endregion


		/// <summary>
		/// Creates the name in the form's calcs (sheet.Parent.Calcs), so it is a form-level name
		/// that targets a position on this sheet. The static id is made relative to
		/// sheet.Calcs.UniformId. GetItem with true creates the cell if none exists, so naming an
		/// empty position creates a cell.
		/// </summary>
		public static void SetCellGlobalName(this IActiveSheet sheet, MatrixPos position, string name)
		{
			var formComp = sheet.Parent.Calcs.NamedReferences.GetItem(name, true);
			formComp.Reference = StaticModelReferenceCreator.Creator.CreateMatrixCellReference
				(sheet.Parent.UniformId, sheet.UniformId, position, true, true);
			var staticId = StaticModelReferenceCreator.ToStaticModelId(formComp.UniformId, sheet.Calcs.UniformId);
			var cell = sheet.SpreadsheetCells.GetItem(position, true);
			cell.CalcCell.DataBindingName = staticId;
			cell.UpdateDataBinding();
		}


		/// <summary>
		/// Used for creating sheet local named references
		/// </summary>
		/// <param name="sheet"></param>
		/// <param name="position"></param>
		/// <param name="name"></param>
		public static void SetCellLocalName(this IActiveSheet sheet, MatrixPos position, string name)
		{
			// Unlike SetCellGlobalName, the named reference lives in the sheet's own calcs, and
			// the static id is made relative to sheet.Calcs.Parent.UniformId.
			var spComp = sheet.Calcs.NamedReferences.GetItem(name, true);
			spComp.Reference = StaticModelReferenceCreator.Creator.CreateMatrixCellReference
				(sheet.Parent.UniformId, sheet.UniformId, position, true, true);
			var staticId = StaticModelReferenceCreator.ToStaticModelId(spComp.UniformId, sheet.Calcs.Parent.UniformId);
			var cell = sheet.SpreadsheetCells.GetItem(position, true);
			cell.CalcCell.DataBindingName = staticId;
			cell.UpdateDataBinding();
		}


		#region IActiveFormset

		public static IUniformId GetFormId(this IActiveFormset formset, FormKey key)
		{
			// Returns null when the formset has no form instance with this key.
			var item = formset.GetChild(FormsetUniformIdAxis.FormInstance, key);
			if (item == null) return null;
			return item.UniformId;
		}

		public static IUniformId GetFormNamedReferenceId(this IActiveFormset formset, FormKey key, string name)
		{
			// Returns null when no form is found for the key or the child is not navigable. The
			// name is then looked up on the GlobalName axis of that form.
			var form = formset.GetChild(FormsetUniformIdAxis.FormInstance, key) as INavigableByUniformId;
			if (form == null) return null;
			return form.GetChild(FormsetUniformIdAxis.GlobalName, name).UniformId;
		}

		#endregion

		#region IActiveForm

		public static IUniformId GetNamedReferenceId(this IActiveForm form, string name)
		{
			// Forms keep their names on the GlobalName axis; the sheet overload below uses
			// LocalName instead.
			return form.GetChild(FormsetUniformIdAxis.GlobalName, name).UniformId;
		}

		#endregion

		#region IActiveSheet

		public static IUniformId GetNamedReferenceId(this IActiveSheet form, string name)
		{
			return form.GetChild(FormsetUniformIdAxis.LocalName, name).UniformId;
		}

		#endregion

		#region IActiveForm & IActiveFormset


		public static IUniformId GetSheetNamedReferenceId(this IActiveForm form, string sheetName, string name)
		{
			// The sheet is found by name on the Sheet axis, and the name is then looked up among
			// that sheet's local names.
			var sheet = form.GetChild(FormsetUniformIdAxis.Sheet, sheetName) as INavigableByUniformId;
			if (sheet == null) return null;
			return sheet.GetChild(FormsetUniformIdAxis.LocalName, name).UniformId;
		}

		public static IUniformId GetSheetNamedReferenceId(this IActiveFormset formset, FormKey key, string sheetName, string name)
		{
			var form = formset.GetChild(FormsetUniformIdAxis.FormInstance, key) as INavigableByUniformId;
			// The null-conditional lets a missing form fall through to the sheet null check, so a
			// missing form or sheet both return null.
			var sheet = form?.GetChild(FormsetUniformIdAxis.Sheet, sheetName) as INavigableByUniformId;
			if (sheet == null) return null;
			return sheet.GetChild(FormsetUniformIdAxis.LocalName, name).UniformId;
		}

		#endregion

		#region Dump for testing

		/// <summary>
		/// Writes one header row, then one row for each cell whose formula slot holds a formula.
		/// Forms and sheets follow SortedItems order, and cells follow SpreadsheetCells.Items
		/// order, so rows come out in a stable form and sheet order for regression comparison.
		/// </summary>
		public static void DumpCalcsForRegression(this IActiveFormset formset, Stream stream)
		{
			StreamWriter sw = new StreamWriter(stream, Encoding.UTF8);
			using (CsvWriter writer = new CsvWriter(sw))
			{
				writer.WriteLine("Form", "Instance", "Sheet", "Position", "CalculatedValue", "EnteredValue", "Formula");
				foreach (var form in formset.Forms.SortedItems)
				{
					foreach (var sheet in form.Sheets.SortedItems)
					{
						foreach (var cell in sheet.SpreadsheetCells.Items)
						{
							if (cell.FormulaSlot.Formula != null)
							{
								// The formula text is rebuilt by unparsing the parsed formula, not
								// read back from stored source text.
								string wholeFormula = cell.UnparseFormula();
								writer.WriteLine(
									form.Id.Name,
									form.Id.InstanceId.ToString(),
									sheet.Name,
									cell.Position.ToString(),
									cell.CalculatedValue.ToString(),
									cell.EnteredValue.ToString(),
									wholeFormula
								);
							}
						}
					}
				}
			}
			// The StreamWriter is flushed after the CsvWriter's using block ends.
			sw.Flush();
		}

		#endregion

		#region IReferenceResolver



		public static bool ParseReference(this IActiveFormsetElement element, string reference, bool forcePortable, out IReference result)
		{
			// Parses with this element as the context of the reference, using the formset's
			// parsing host.
			return Parser.ParseReference(element.Formset.ParsingHost, element, reference, forcePortable, out result);
		}

		/// <summary>
		/// A parse failure and a resolver failure both return RuntimeErrorInvalidReference, so
		/// callers cannot tell which step failed. forcePortable is always false here.
		/// </summary>
		public static RawValue ResolveReferenceToValue(this IActiveFormsetElement element, string reference)
		{
			IActiveFormset formset = element.Formset;
			if (!Parser.ParseReference(formset.ParsingHost, element, reference, false, out IReference r))
				return RuntimeValueProxy.RuntimeErrorInvalidReference;
			if (!formset.ReferenceResolver.TryResolveToValue(r, out RawValue resolution))
				return RuntimeValueProxy.RuntimeErrorInvalidReference;
			return resolution;
		}

		public static RuntimeValue ResolveReferenceToRuntimeValue(this IActiveFormsetElement element, string reference)
		{
			IActiveFormset formset = element.Formset;
			var result = element.ResolveReferenceToValue(reference);
			// Applies the same failure rules as ResolveReferenceToValue; an invalid reference
			// becomes a RuntimeValue holding that error value.
			return RuntimeValue.FromRawValue(result);
		}

		#endregion

		#region Reading the value of a cell by reference string (used for MenuTable loading)


		public static RuntimeValue GetRuntimeValue(this IActiveMatrixCell cell)
		{
			// A null cell gives RuntimeValue.Unset, whereas GetCellRuntimeValue gives
			// RuntimeValue.Empty for a missing cell.
			if (cell == null) return RuntimeValue.Unset;
			else return RuntimeValue.FromRawValue(cell.Value);
		}

		#endregion

		#region IActiveForm

		public static INamedReference SetNamedReference(this IActiveForm form, string name, string refStr)
		{
			var formset = form.Parent;
			// The reference is parsed in the form's context. Only on success is the named
			// reference fetched or created and given the parsed reference as its indirect
			// reference. On a parse failure, null is returned and no name is created.
			if (Parser.ParseReference(formset.ParsingHost, form, refStr, false, out IReference r))
			{
				var formComp = form.NamedReferences.GetItem(name, true);
				formComp.SetIndirectReference(r);
				return formComp;
			}
			return null;
		}
		/// <summary>
		/// WAS: SpreadsheetLoader.UpdateName
		/// Does not format the cell because we don't have the cell definition
		/// use SpreadsheetLoader.SetRangeAndNames for updating the cell also
		/// </summary>
		/// <param name="sheet"></param>
		/// <param name="name"></param>
		/// <param name="refStr"></param>
		/// <returns></returns>
		public static INamedReference SetNamedReference(this IActiveSheet sheet, string name, string refStr)
		{
			// The formset is reached through the sheet's grandparent, and refStr is parsed with
			// the sheet as context, so the result lands in the sheet's own NamedReferences.
			var formset = sheet.Parent.Parent;
			if (Parser.ParseReference(formset.ParsingHost, sheet, refStr, false, out IReference r))
			{
				var spComp = sheet.NamedReferences.GetItem(name, true);
				spComp.SetIndirectReference(r);
				return spComp;
			}
			return null;
		}

		/// <summary>
		/// Does not support different formsets as yet
		/// </summary>
		public static void SetCellRuntimeValue(this IActiveSheet sheet, MatrixPos position, RuntimeValue value)
		{
			// Creates the cell if it is missing and assigns the raw value straight to Value.
			var cell = sheet.SpreadsheetCells.GetItem(position, true);
			cell.Value = value.RawValue;
		}

		public static RuntimeValue GetCellRuntimeValue(this IActiveSheet sheet, MatrixPos position)
		{
			var formset = sheet.Parent.Parent;
			// Does not create a cell; a position with no cell reads as RuntimeValue.Empty.
			var cell = sheet.SpreadsheetCells.GetItem(position);
			if (cell == null) return RuntimeValue.Empty;
			return RuntimeValue.FromRawValue(cell.Value);
		}

		public static IStaticFormula GetCellStaticFormula(this IActiveSheet sheet, MatrixPos position)
		{
			var cell = sheet.SpreadsheetCells.GetItem(position);
			if (cell == null) return null;
			// Returns the primary formula of the cell's calc cell. The result is null when the
			// position has no cell.
			var formula = cell.CalcCell.PrimaryFormula.Formula;
			return formula;
		}
		/// <summary>
		/// the position is in A1 format e.g. "A2";"AB34" 
		/// </summary>
		public static IStaticFormula GetCellStaticFormula(this IActiveSheet sheet, string position)
		{
			return sheet.GetCellStaticFormula(MatrixPos.Parse(position));
		}

		/// <summary>
		/// Does not support different formsets as yet
		/// Does not support label formulas as yet
		/// </summary>
		public static string GetCellFormulaAsText(this IActiveSheet sheet, MatrixPos position)
		{
			var cell = sheet.SpreadsheetCells.GetItem(position);
			// Both a missing cell and a null unparse result come back as an empty string.
			string str = cell?.UnparseFormula();
			return str ?? string.Empty;
		}
		/// <summary>
		/// the position is in A1 format e.g. "A2";"AB34" 
		/// </summary>
		public static string GetCellFormulaAsText(this IActiveSheet sheet, string position)
		{
			return sheet.GetCellFormulaAsText(MatrixPos.Parse(position));
		}

		public static void SetCellRuntimeValue(this IActiveSheet sheet, string position, RuntimeValue value)
		{
			sheet.SetCellRuntimeValue(MatrixPos.Parse(position), value);
		}

		public static RuntimeValue GetCellRuntimeValue(this IActiveSheet sheet, string position)
		{
			return sheet.GetCellRuntimeValue(MatrixPos.Parse(position));
		}
		public static void SetCellFormula(this IActiveSheet sheet, MatrixPos position, string formula)
		{
			var formset = sheet.Formset;
			// Creates the cell if needed. The formula slot's CreateFormula gives the target that
			// Parser.Parse fills, and the parse runs with the cell as context.
			var cell = sheet.SpreadsheetCells.GetItem(position, true);
			Parser.Parse(formset.ParsingHost, cell, cell.FormulaSlot.CreateFormula(), formula);
		}
		public static void SetCellFormula(this IActiveSheet sheet, string position, string formula)
		{
			sheet.SetCellFormula(MatrixPos.Parse(position), formula);
		}

		public static IStandAloneFormula ParseStandAloneFormula(this IActiveFormsetElement element, string formula)
		{
			// The stand-alone formula is created for the element's uniform id and parsed with the
			// element as context. It is not attached to any cell's formula slot.
			IStandAloneFormula standAlone = element.Formset.CreateStandAloneFormula(element.UniformId);
			Parser.Parse(element.Formset.ParsingHost, element, standAlone.CreateFormula(), formula);
			return standAlone;
		}

		public static RawValue EvaluateFormula(this IActiveFormsetElement element, string formula)
		{
			// Each call parses the text again and caches nothing, so repeated evaluation of the
			// same string repeats the parse.
			var standAlone = element.ParseStandAloneFormula(formula);
			return standAlone.Evaluate(element);
		}

		public static RuntimeValue EvaluateFormulaAsRuntimeValue(this IActiveFormsetElement element, string formula)
		{
			var standAlone = element.ParseStandAloneFormula(formula);
			return RuntimeValue.FromRawValue(standAlone.Evaluate(element));
		}

		#region IActiveMatrixCell & IActiveSheet



		public static IIdentifiableCalculatedValueSlot<string> GetCellSecondaryValueSlot(this IActiveSheet sheet, MatrixPos position, string name, bool createIfNotFound)
		{
			// createIfNotFound applies to both the cell and the named slot. With false, a missing
			// cell or a missing slot gives null.
			var cell = sheet.SpreadsheetCells.GetItem(position, createIfNotFound);
			if (cell == null) return null;
			return cell.CalculatedValueSlots.GetItem(name, createIfNotFound);
		}

		public static RuntimeValue GetCellSecondaryRuntimeValue(this IActiveSheet sheet, MatrixPos position, string name)
		{
			var slot = sheet.GetCellSecondaryValueSlot(position, name, false);
			// A missing cell or slot reads as RuntimeValue.Empty, matching GetCellRuntimeValue.
			if (slot == null)
				return RuntimeValue.Empty;
			return RuntimeValue.FromRawValue(slot.Value);
		}

		public static bool TryResolveSheet(this IActiveFormsetElement element, IReference reference, out IActiveSheet sheet)
		{
			// An Absolute reference is resolved by id. If the target carries an indirect
			// reference, as a named reference set through SetNamedReference does, the method
			// recurses on that reference. That usually reaches the SheetCell or SheetCellRange
			// case. A null indirect reference or a null target returns false.
			switch (reference.ReferenceType)
			{
				case ReferenceType.Relative:
					throw new NotImplementedException("Do we hit this2?");
				case ReferenceType.Absolute:
					var uniformRef = element.ResolveId(reference.ReferenceUniformId);
					if (uniformRef is IHasIndirectReference uniformIndRef)
					{
						IReference indRef = uniformIndRef.IndirectReference;
						if (indRef != null)
						{
							return element.TryResolveSheet(indRef, out sheet);
						}
						sheet = null;
						return false;
					}
					if (uniformRef is IReference)
					{
						throw new NotImplementedException("Do we hit this3?");
					}
					if (uniformRef != null)
					{
						throw new NotImplementedException("Do we hit this?");
					}
					sheet = null;
					return false;
				case ReferenceType.SheetCell:
					{
						IActiveFormset formset = element.Formset;
						IMatrixCellReference matrixRef = (IMatrixCellReference)reference;
						// The form key and sheet name both come from the reference's uniform id. A
						// missing form falls through to the break, and a missing sheet returns
						// false.
						FormKey formKey = matrixRef.ReferenceUniformId.GetFormKey();
						string sheetName = matrixRef.ReferenceUniformId.GetSheetName();
						var form = formset.Forms.GetItem(formKey);
						if (form != null)
						{
							sheet = form.Sheets.GetItem(sheetName);
							return (sheet != null);
						}
					}
					break;
				case ReferenceType.SheetCellRange:
					{
						IActiveFormset formset = element.Formset;
						IMatrixRangeReference rangeRef = (IMatrixRangeReference)reference;
						FormKey formKey = rangeRef.ReferenceUniformId.GetFormKey();
						string sheetName = rangeRef.ReferenceUniformId.GetSheetName();
						var form = formset.Forms.GetItem(formKey);
						if (form != null)
						{
							sheet = form.Sheets.GetItem(sheetName);
							return (sheet != null);
						}
					}
					break;
				default:
					break;
			}
			sheet = null;
			return false;
		}

		public static bool TryResolveToCell(this IActiveFormsetElement element, string referenceString, out IActiveMatrixCell cell)
		{
			// A string that fails to parse gives false with a null cell, and no resolution is
			// attempted.
			if (Parser.ParseReference(element.Formset.ParsingHost, element, referenceString, false, out IReference reference))
			{
				return element.TryResolveToCell(reference, out cell);
			}
			cell = null;
			return false;
		}

		public static bool TryResolveToCell(this IActiveFormsetElement element, IReference reference, out IActiveMatrixCell cell)
		{
			// Follows the same path as TryResolveSheet but goes down to the cell. Cells are looked
			// up without creation, so only existing cells resolve.
			switch (reference.ReferenceType)
			{
				case ReferenceType.Relative:
					throw new NotImplementedException("Do we hit this2?");
				case ReferenceType.Absolute:
					var uniformRef = element.ResolveId(reference.ReferenceUniformId);
					if (uniformRef is IHasIndirectReference uniformIndRef)
					{
						IReference indRef = uniformIndRef.IndirectReference;
						if (indRef != null)
						{
							return element.TryResolveToCell(indRef, out cell);
						}
						cell = null;
						return false;
					}
					if (uniformRef is IReference)
					{
						throw new NotImplementedException("Do we hit this3?");
					}
					if (uniformRef != null)
					{
						throw new NotImplementedException("Do we hit this?");
					}
					cell = null;
					return false;
				case ReferenceType.SheetCell:
					{
						IActiveFormset formset = element.Formset;
						IMatrixCellReference matrixRef = (IMatrixCellReference)reference;
						FormKey formKey = matrixRef.ReferenceUniformId.GetFormKey();
						string sheetName = matrixRef.ReferenceUniformId.GetSheetName();
						var form = formset.Forms.GetItem(formKey);
						if (form != null)
						{
							var sheet = form.Sheets.GetItem(sheetName);
							if (sheet != null)
							{
								cell = sheet.SpreadsheetCells.GetItem(matrixRef.Position);
								return (cell != null);
							}
						}
					}
					break;
				case ReferenceType.SheetCellRange:
					{
						IActiveFormset formset = element.Formset;
						IMatrixRangeReference rangeRef = (IMatrixRangeReference)reference;
						FormKey formKey = rangeRef.ReferenceUniformId.GetFormKey();
						string sheetName = rangeRef.ReferenceUniformId.GetSheetName();
						var form = formset.Forms.GetItem(formKey);
						if (form != null)
						{
							var sheet = form.Sheets.GetItem(sheetName);
							if (sheet != null)
							{
								// Only a single-cell range gives a cell. For example, A1:A1
								// resolves to the existing A1 cell, while A1:B2 returns false.
								if (rangeRef.Range.IsSingleCell)
								{
									cell = sheet.SpreadsheetCells.GetItem(rangeRef.Range.Cell1);
								}
								else
									cell = null;
								return cell!=null;
							}
						}
					}
					break;
				default:
					break;
			}
			cell = null;
			return false;
		}

		public static IStaticFormula GetCellSecondaryFormula(this IActiveSheet sheet, MatrixPos position, string name)
		{
			// Looks up without creating anything and returns the slot's static formula, or null
			// when the cell or slot is missing.
			var slot = sheet.GetCellSecondaryValueSlot(position, name, false);
			if (slot != null)
			{
				return slot.StaticFormulaSlot.Formula;
			}
			return null;
		}
		/// <summary>
		/// the position is in A1 format e.g. "A2";"AB34" 
		/// </summary>
		public static IStaticFormula GetCellStaticFormula(this IActiveSheet sheet, string position, string name)
		{
			return sheet.GetCellSecondaryFormula(MatrixPos.Parse(position), name);
		}
		/// <summary>
		/// Does not support label formulas as yet
		/// </summary>
		public static string GetCellSecondaryFormulaAsText(this IActiveSheet sheet, MatrixPos position, string name)
		{
			// The formula is unparsed by the formset with the cell as context. The cell must
			// already exist when the slot was found, so GetItem with true does not create one
			// here.
			var slot = sheet.GetCellSecondaryValueSlot(position, name, false);
			var formula = slot?.StaticFormulaSlot.Formula;
			if (formula != null)
			{
				return sheet.Formset.Unparse(sheet.SpreadsheetCells.GetItem(position, true), formula);
			}
			return string.Empty;
		}
		/// <summary>
		/// the position is in A1 format e.g. "A2";"AB34" 
		/// </summary>
		public static string GetCellSecondaryFormulaAsText(this IActiveSheet sheet, string position, string name)
		{
			return sheet.GetCellSecondaryFormulaAsText(MatrixPos.Parse(position), name);
		}
		public static RuntimeValue GetCellSecondaryRuntimeValue(this IActiveSheet sheet, string position, string name)
		{
			return sheet.GetCellSecondaryRuntimeValue(MatrixPos.Parse(position), name);
		}
		public static void SetCellSecondaryFormula(this IActiveSheet sheet, MatrixPos position, string name, string formula)
		{
			var formset = sheet.Formset;
			// Creates the cell and the named slot if either is missing. The slot's new formula is
			// then parsed with the cell as context, as SetCellFormula does for the primary
			// formula.
			var slot = sheet.GetCellSecondaryValueSlot(position, name, true);
			Parser.Parse(formset.ParsingHost, sheet.SpreadsheetCells.GetItem(position, true), slot.FormulaSlot.CreateFormula(), formula);
		}
		public static void SetCellSecondaryFormula(this IActiveSheet sheet, string position, string name, string formula)
		{
			sheet.SetCellSecondaryFormula(MatrixPos.Parse(position), name, formula);
		}
		#endregion

		#endregion
		/// <summary>
		/// returns list of references recursively referenced in a calculationvalueslot
		/// </summary>
		/// <param name="calcValueSlot"></param>
		/// <returns></returns>
		public static IList<IReference> GetReferencedItems(this ICalculatedValueSlot calcValueSlot)
		{
			// The slot's formula object is passed straight to RuntimeFormulaReferenceCollector,
			// which builds the returned list.
			return RuntimeFormulaReferenceCollector.CollectReferences(calcValueSlot.FormulaSlot.Formula);
		}

	}
}
