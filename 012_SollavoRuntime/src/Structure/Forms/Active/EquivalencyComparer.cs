/*
 * Compares two active formsets level by level: formset, forms, sheets, cells, and then each cell's
 * values and static formula. It returns false at the first level found to differ. Each mismatch
 * writes a reason line through the optional writer, so a failure deep inside a cell produces a
 * chain of lines from the innermost cause outward. Formulas are compared by flattening each one
 * into a list of elements with a visitor and matching the two lists pair by pair. References are
 * checked by type, uniform id and absolute flags, and values go through the runtime value proxy's
 * equality.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sollavo.Core.Diagnostics;
using Sollavo.Core.Matrix;
using Sollavo.Core.Collections;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Formulas.Static;
using Sollavo.Runtime.Calculation.FunctionSupport;
using Sollavo.Runtime.Calculation.Reference;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Calculation.ValueArray;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Static;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Structure.Forms.Active
{
    /// <summary>
    /// This class provides a means to compare two Formsets, and generate
    /// a report to show differences found during a comparison.
    /// 
    /// This class is useful when testing, but is also useful if sanity checking
    /// is required in code.
    /// </summary>
    public class EquivalencyComparer
    {
        /// <summary>
        /// Receives each reason line; it may be null, in which case every comparison runs silently
        /// and only the boolean results are visible.
        /// </summary>
        private readonly Action<string> _lineWriter;

        public EquivalencyComparer(Action<string> lineWriter)
        {
            _lineWriter = lineWriter;
        }

        /// <summary>
        /// Single reporting point for all comparison levels; the null check lets the comparer be
        /// constructed without any output sink.
        /// </summary>
        private void Reason(string line)
        {
            if (_lineWriter!=null)
                _lineWriter(line);
        }

        /// <summary>
        /// Name and form count are checked first so cheap mismatches return before any per-form
        /// walk; names compare with string inequality, so a difference in letter case alone counts
        /// as a mismatch.
        /// </summary>
        public bool CompareFormsets(IActiveFormset left, IActiveFormset right)
        {
            if (left.Name!=right.Name)
            {
                Reason("Formset names differ");
                return false;
            }

            if (left.Forms.Count != right.Forms.Count)
            {
                Reason("Form Counts differ");
                return false;
            }

            // testing individual element compares for tests
            bool areEqual = left.Forms.CompareItemProviderTo(right.Forms,
                                                                  (l,
                                                                   r) =>
                                                                  (CompareForms(l, r) ? 0 : 1), null) == 0;
            // The lambda maps a matching pair to 0 and a mismatch to 1, and the formsets count as
            // equal only when CompareItemProviderTo returns 0; no log is passed at this level,
            // unlike the sheet comparison in CompareForms.
            return areEqual;
        }

        /// <summary>
        /// Sheet count is checked before pairing. Pairing uses CompareItemProviderTo with the same
        /// 0/1 mapping as for forms, this time with a logger created for this class.
        /// </summary>
        private bool CompareForms(IActiveForm left, IActiveForm right)
        {
            // Different # of sheets?
            if (left.Sheets.Count != right.Sheets.Count)
            {
                Reason("Sheet Counts differ");
                return false;
            }
            var log = LogFactory.Create<EquivalencyComparer>();
            
            bool areEqual = left.Sheets.CompareItemProviderTo(right.Sheets,
                                                              (l,r) => (CompareSheets(l, r) ? 0 : 1), log) == 0;

            // Written after the sheet comparison has already reported its own reasons, so this
            // line adds the two forms' table names as outer context.
            if (!areEqual)
                Reason("Forms {0} and {1} differ".FormatWith(left.Id.TableName,right.Id.TableName));

            
            return areEqual;

        }

        /// <summary>
        /// Names are compared before any cell, so two paired sheets with different names fail
        /// without their cells being examined.
        /// </summary>
        private bool CompareSheets(IActiveSheet left, IActiveSheet right)
        {
            if (left.Name != right.Name)
            {
                Reason("Sheet Names differ (sheet ordering?)");
                return false;
            }
            // CompareCells is supplied as the per-cell predicate when comparing the two sheets'
            // cell collections.
            bool areEqual = left.SpreadsheetCells.IsEqualTo(right.SpreadsheetCells, CompareCells);
            if (!areEqual)
                Reason("Cells differ comparing sheets {0} and {1} (if cell contents don't differ, a cell must be missing from one 'side' or the other)".FormatWith(left.Name,right.Name));
            return areEqual;
        }

        /// <summary>
        /// The cell is passed both as navigator and as value slot. Values are compared before
        /// formulas, and the &amp;&amp; skips the formula comparison once the values already
        /// differ.
        /// </summary>
        private bool CompareCells(IActiveCell left, IActiveCell right)
        {
            bool areEqual = CompareValueSlots(left, right, left, right) &&
                            CompareFormulaSlots(left, right, left.StaticFormulaSlot, right.StaticFormulaSlot);
            if (!areEqual)
                Reason("Cell contents differ");
            return areEqual;
        }

        /// <summary>
        /// The calculated value is checked first, and the entered value is compared only when the
        /// calculated values match. For example, calculated 5 against 6 reports "CalculatedValue
        /// Differ" and never looks at the entered values.
        /// </summary>
        private bool CompareValueSlots(INavigableByUniformId leftNavigator, INavigableByUniformId rightNavigator, IValueSlot left, IValueSlot right)
        {
            bool areEqual = CompareValues(leftNavigator, rightNavigator, left.CalculatedValue, right.CalculatedValue);
            if (!areEqual)
                Reason("CalculatedValue Differ");
            else
            {
                areEqual = CompareValues(leftNavigator, rightNavigator, left.EnteredValue, right.EnteredValue);
                if (!areEqual)
                    Reason("EnteredValue Differ");
            }
            return areEqual;
        }

        /// <summary>
        /// Delegates to CompareFormulas, which also handles either formula being null.
        /// </summary>
        private bool CompareFormulaSlots(INavigableByUniformId leftNavigator, INavigableByUniformId rightNavigator, IStaticFormulaSlot left, IStaticFormulaSlot right)
        {
            bool areEqual = CompareFormulas(leftNavigator, rightNavigator, left.Formula, right.Formula);
            if (!areEqual)
                Reason("Formulas Differ");
            return areEqual;
        }

        /// <summary>
        /// Kinds of element a flattened formula can hold, one for each visitor callback that
        /// records an entry.
        /// </summary>
        internal enum FormulaElementType
        {
            Constant,
            Reference,
            Function,
            FlowControlOp
        }

        /// <summary>
        /// One flattened formula step. Only the properties belonging to its ElementType are filled,
        /// and the rest stay at their defaults, so comparisons must read only the fields matching
        /// the type.
        /// </summary>
        internal class FormulaElement
        {
            public FormulaElementType ElementType { get; set; }
            public RawValue Value { get; set; }
            public IReference Reference { get; set; }
            public FunctionId FunctionId { get; set; }
            public int NumberOfArguments { get; set; }
            public FlowControlOp FlowControlOpOp { get; set; }
            public int FlowFalse { get; set; }
            public int FlowTrue { get; set; }
        }

        /// <summary>
        /// Visitor that turns a static formula into a flat list in the order Accept visits its
        /// parts. Two formulas therefore compare equal only if they are visited in the same
        /// sequence with equal elements.
        /// </summary>
        internal class FormulaElementLister : IStaticFormulaVisitor
        {
            private readonly List<FormulaElement> _elements = new List<FormulaElement>();

            #region IStaticFormulaVisitor Members

            public IList<FormulaElement> Elements
            {
                get { return _elements; }
            }

            /// <summary>
            /// The component count is not recorded; list lengths are compared separately in
            /// CompareFormulas.
            /// </summary>
            public void VisitFormula(int numComponents)
            {
            }

            public FlowControl VisitValue(RawValue value)
            {
                var element = new FormulaElement
                                  {
                                      ElementType = FormulaElementType.Constant,
                                      Value = value
                                  };
                _elements.Add(element);
                return null;
            }

            public FlowControl VisitReference(IReference reference)
            {
                var element = new FormulaElement
                                  {
                                      ElementType = FormulaElementType.Reference,
                                      Reference = reference
                                  };
                _elements.Add(element);
                return null;
            }

            public FlowControl VisitFunction(FunctionId functionId, int numArguments)
            {
                var element = new FormulaElement
                                  {
                                      ElementType = FormulaElementType.Function,
                                      FunctionId = functionId,
                                      NumberOfArguments = numArguments
                                  };
                _elements.Add(element);
                return null;
            }

            /// <summary>
            /// Records the true and false spans of the flow control as plain integers for later
            /// comparison.
            /// </summary>
            public FlowControl VisitFlowControl(FlowControl flow)
            {
                var element = new FormulaElement
                                  {
                                      ElementType = FormulaElementType.FlowControlOp,
                                      FlowFalse = flow.FalseSpan,
                                      FlowTrue = flow.TrueSpan
                                  };
                _elements.Add(element);
                return null;
            }

            #endregion
        }

        #region Formulas & Values

        /// <summary>
        /// Two null formulas are treated as equal; when exactly one is null, the reason names the
        /// missing side.
        /// </summary>
        private bool CompareFormulas(INavigableByUniformId leftNavigator, INavigableByUniformId rightNavigator, IStaticFormula left, IStaticFormula right)
        {
            if (left == null)
            {
                if (right == null)
                    return true;
                else
                {
                    Reason("left side formula missing");
                    return false;
                }
            }
            if (right==null)
            {
                Reason("right side formula missing");
                return false;
            }

            var leftLister = new FormulaElementLister();
            var rightLister = new FormulaElementLister();

            left.Accept(leftLister);
            right.Accept(rightLister);

            // The length check is needed before pairing because Zip stops at the shorter list,
            // which would otherwise leave trailing elements of the longer formula uncompared.
            if (leftLister.Elements.Count != rightLister.Elements.Count)
            {
                Reason("Formula element counts differ");
                return false;
            }

            // Zip is lazy and Any stops at the first pair that compares unequal, so later pairs
            // are never compared and write no reason lines. The local actually holds whether any
            // pair differed, hence the negation on return.
            var areEqual =
                leftLister.Elements.Zip(rightLister.Elements,
                                 (l, r) => CompareFormulaElements(leftNavigator, rightNavigator, l, r))
                    .Any(areEqual1 => !areEqual1);

            return !areEqual;

        }

        /// <summary>
        /// Element types must match before the switch so that each branch can read the same
        /// type-specific fields on both sides.
        /// </summary>
        private bool CompareFormulaElements(INavigableByUniformId leftNavigator, INavigableByUniformId rightNavigator, FormulaElement left, FormulaElement right)
        {
            if (left.ElementType != right.ElementType)
            {
                Reason("Formula element types differ");
                return false;
            }
            bool areEqual;

            switch (left.ElementType)
            {
                case FormulaElementType.Constant:
                    areEqual = CompareValues(leftNavigator, rightNavigator, left.Value, right.Value);
                    break;
                case FormulaElementType.Reference:
                    areEqual = CompareReferences(leftNavigator, rightNavigator, left.Reference, right.Reference);
                    break;
                case FormulaElementType.Function:
                    // Function steps match on id and argument count together; the same function
                    // called with 2 arguments on one side and 3 on the other differs.
                    areEqual = left.FunctionId.Equals(right.FunctionId) && 
                               left.NumberOfArguments == right.NumberOfArguments;
                    break;
                case FormulaElementType.FlowControlOp:
                    areEqual = left.FlowControlOpOp.Equals(right.FlowControlOpOp) &&
                               left.FlowTrue == right.FlowTrue &&
                               left.FlowFalse == right.FlowFalse;
                    break;
                default:
                    // Raised for an ElementType value outside the four defined members.
                    throw new ArgumentOutOfRangeException();
            }
            if (!areEqual)
                Reason("Formula elements differ");
            return areEqual;
        }

        /// <summary>
        /// The navigators are not consulted; equality is decided entirely by the runtime value
        /// proxy.
        /// </summary>
        internal bool CompareValues(INavigableByUniformId leftNavigator, INavigableByUniformId rightNavigator, RawValue left, RawValue right)
        {
            return RuntimeValueProxy.Proxy.IsEqualTo(left, right);
        }

        /// <summary>
        /// Reference type and uniform id are checked first, and each returns early with its own
        /// reason; per-type details are compared only after both match.
        /// </summary>
        internal bool CompareReferences(INavigableByUniformId sourceNavigator, INavigableByUniformId destNavigator, IReference left,
                                          IReference right)
        {
            if (left.ReferenceType != right.ReferenceType)
            {
                Reason("Reference Types Differ");
                return false;
            }
            if (!left.ReferenceUniformId.IsEqualTo(right.ReferenceUniformId))
            {
                Reason("Reference UniformIds Differ");
                return false;
            }
            bool areEqual;
            switch (left.ReferenceType)
            {
                // Unknown and Name references need nothing beyond the type and uniform id checks
                // already passed.
                case ReferenceType.Unknown:
                case ReferenceType.Name:
                    areEqual = true;
                    break;
                // After the id check, cell references compare only the row and column absolute
                // flags. For example, an absolute-row and a relative-row reference with equal ids
                // differ.
                case ReferenceType.Cell:
                    {
                        var leftCell = (IMatrixCellReference)left;
                        var rightCell = (IMatrixCellReference)right;
                        areEqual = leftCell.RowIsAbsolute == rightCell.RowIsAbsolute &&
                                    leftCell.ColumnIsAbsolute == rightCell.ColumnIsAbsolute;
                        break;
                    }
                // Range references additionally compare Range with == and the absolute flags for
                // both corners.
                case ReferenceType.Range:
                    {
                        var leftRange = (IMatrixRangeReference)left;
                        var rightRange = (IMatrixRangeReference)right;
                        areEqual = leftRange.Range == rightRange.Range &&
                                    leftRange.Row1IsAbsolute == rightRange.Row1IsAbsolute &&
                                    leftRange.Column1IsAbsolute == rightRange.Column1IsAbsolute &&
                                    leftRange.Row2IsAbsolute == rightRange.Row2IsAbsolute &&
                                    leftRange.Column2IsAbsolute == rightRange.Column2IsAbsolute;
                        break;
                    }
                default:
                    // Any other reference type raises an exception rather than returning false.
                    throw new ArgumentOutOfRangeException();
            }
            if (!areEqual)
            {
                Reason("Cell/Range Reference Details differ");
                return false;
            }
            return true;

        }
        #endregion
    }
}
