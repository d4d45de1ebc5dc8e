/*
 * Turns textual references used in calculations (table names, cell references, names, and sheet
 * and form qualifiers) into IUniformId values within a formset's form and sheet hierarchy. The
 * resolvers climb from a navigator context with the GetParent*Navigator helpers, which compare
 * each segment's axis id with the constants below. They then return the id of an existing child,
 * or build one with CreateChildId even when nothing by that name exists. ResolveRelativeSheet,
 * ResolveToSheet and ResolveToSheet2 differ in two ways: whether they return ids relative to
 * CurrentForm and CurrentFormset or absolute ids taken from navigators, and whether an unmatched
 * name falls back to a form's "Sheet1".
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Structure.Forms.Data;

namespace Sollavo.Runtime.Structure.Forms.Common
{
    public static class UniformIdReferenceResolutionHelper
    {
        /// <summary>
        /// Group 1 is the base name, matched lazily. Group 2 is an optional two-digit instance
        /// suffix after a double underscore. Group 3 is an optional trailing suffix ending in vts.
        /// Everything after group 1 is optional, so the pattern matches any non-null string.
        /// </summary>
        private static readonly Regex _tableNameRegex = new Regex(@"^(.*?)(?:__(\d\d))?(.vts)?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private const string DefaultSheetName = "Sheet1";

        /// <summary>
        /// These are compared with Segment.Axis.AxisId by the parent-walking helpers, instead of
        /// comparing axis objects.
        /// </summary>
        private const int FormsetAxisId = 10;
        private const int FormReferenceAxisId = 11;
        private const int SheetAxisId = 12;
        private const int FormInstanceAxisId = 17;
        private const int CurrentFormsetAxisId = 19;

        /// <summary>
        /// Splits a table name into a FormKey, case-insensitively. "Budget__03.vts" gives name
        /// "Budget" and index 3. "Budget" gives index 1. "Budget__3" also gives index 1, but with
        /// the whole string as the name, because a single digit does not match the suffix. A null
        /// tableName makes Regex.Match throw ArgumentNullException.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly", Justification = "FormKey constructor validates inputs already.")]

        public static FormKey TableNameToFormKey(this string tableName)
        {
            var m = _tableNameRegex.Match(tableName);
            var n = m.Groups[1].Value;
            var iText = m.Groups[2].Value;
            int index = 1;
            if (iText.Length > 0)
            {
                // The suffix is always exactly two digits, so int.Parse cannot overflow here; "00"
                // yields index 0, which is passed on unchanged.
                index = int.Parse(iText);
            }
            return new FormKey(n, index);
        }

        /// <summary>
        ///    Parse a string as a cell reference.  If it is a single cell, create a reference
        ///    to the cell.  Otherwise (ranges, functions, unrecognized), return null.
        /// </summary>
        public static IUniformId CreateReferenceToCell(INavigableByUniformId context, string reference)
        {
            string formula;
            string sheet;
            string range;
            // The part returned in formula is passed to ResolveToSheet as its form argument and
            // sheet as formOrSheet, so the cell id hangs under whatever sheet that method
            // resolves, existing or virtual.
            MatrixReferenceParser.ParseRef(reference, out formula, out sheet, out range);

            MatrixRange rangeInfo;
            if (MatrixReferenceParser.StringToRef(range, out rangeInfo, true))
            {
                // Ranges covering more than one cell fall through to the null return, as do
                // strings that StringToRef rejects.
                if (rangeInfo.IsSingleCell)
                {
                    IUniformId sheetId = ResolveToSheet(context, sheet, formula);
                    MatrixPos mp = rangeInfo.Cell1;
                    // The cell id becomes a MatrixCell child of the sheet id, keyed by the range's
                    // first cell position.
                    return sheetId.CreateChildId(FormsetUniformIdAxis.MatrixCell, mp);
                }
            }
            return null;
        }

        /// <summary>
        /// Picks the id for a name in this order: an explicit sheet id gives a LocalName child, and
        /// an explicit form-instance id gives a GlobalName child. Otherwise it uses a local name
        /// that already exists on the context's sheet, then a GlobalName under the nearest form
        /// ancestor, else null. A sheetOrForm on any other axis is treated as if it were null.
        /// </summary>
        public static IUniformId CreateNameId(INavigableByUniformId context, IUniformId sheetOrForm, string name)
        {
            if (sheetOrForm != null &&
                sheetOrForm.Segment.Axis == FormsetUniformIdAxis.Sheet)
            {
                return sheetOrForm.CreateChildId(FormsetUniformIdAxis.LocalName, name);
            }

            if (sheetOrForm != null &&
                sheetOrForm.Segment.Axis == FormsetUniformIdAxis.FormInstance)
            {
                return sheetOrForm.CreateChildId(FormsetUniformIdAxis.GlobalName, name);
            }

            // A local name is used only when the sheet navigator actually has that child. The
            // global name below is created without any lookup, so an unknown name resolves to a
            // global name id.
            var sheetNavigator = context.GetParentNavigator(FormsetUniformIdAxis.Sheet);
            if (sheetNavigator != null)
            {
                var localName = sheetNavigator.GetChild(FormsetUniformIdAxis.LocalName, name);
                if (localName != null)
                {
                    return localName.UniformId;
                }
            }

            var formNavigator = GetParentFormNavigator(context);
            if (formNavigator != null)
            {
                return formNavigator.UniformId.CreateChildId(FormsetUniformIdAxis.GlobalName, name);
            }

            return null;
        }

        /// <summary>
        /// Both arguments empty returns null. A lone formOrSheet is first looked up as a sheet of
        /// the context's form, giving a CurrentForm-relative sheet id; failing that, it is read as
        /// a table name and gives a form-instance id, not a sheet id. A lone formName gives that
        /// form-instance id, and both together give the named sheet under it, all relative to
        /// CurrentFormset.
        /// </summary>
        public static IUniformId ResolveRelativeSheetAndForm(INavigableByUniformId context, string formOrSheetName, string formName)
        {
            if (string.IsNullOrEmpty(formName))
            {
                if (string.IsNullOrEmpty(formOrSheetName))
                {
                    return null;
                }

                // Expects context to lie under a form reference or form instance navigator.
                var formNavigator = GetParentFormNavigator(context);
                var sheetNav = formNavigator.GetChild(FormsetUniformIdAxis.Sheet, formOrSheetName);
                if (sheetNav != null)
                {
                    // Reuses only the found sheet's segment, so the result stays relative to
                    // whichever form is current when it is later resolved.
                    return FormsetUniformId.CurrentForm.CreateChildId(sheetNav.UniformId.Segment);
                }
                else
                {
                    return FormsetUniformId.CurrentFormset.CreateChildId(FormsetUniformIdAxis.FormInstance, TableNameToFormKey(formOrSheetName));
                }
            }
            else if (string.IsNullOrEmpty(formOrSheetName))
            {
                return FormsetUniformId.CurrentFormset.CreateChildId(FormsetUniformIdAxis.FormInstance, TableNameToFormKey(formName));
            }
            else
            {
                var lookupFormId = FormsetUniformId.CurrentFormset.CreateChildId(FormsetUniformIdAxis.FormInstance, TableNameToFormKey(formName));
                var sheetUniformId = lookupFormId.CreateChildId(FormsetUniformIdAxis.Sheet, formOrSheetName);
                return sheetUniformId;
            }
        }

        /// <summary>
        /// Walks up ParentNavigator starting with the navigator itself, returning the first one on
        /// the sheet axis id, or null after the root.
        /// </summary>
        public static INavigableByUniformId GetParentSheetNavigator(this INavigableByUniformId navigator)
        {
            while (navigator != null)
            {
                if (navigator.UniformId.Segment.Axis.AxisId == SheetAxisId)
                {
                    return navigator;
                }
                navigator = navigator.ParentNavigator;
            }

            return null;
        }

        /// <summary>
        /// Same walk, but either a form reference or a form instance axis stops it, whichever is
        /// nearer.
        /// </summary>
        public static INavigableByUniformId GetParentFormNavigator(this INavigableByUniformId navigator)
        {
            while (navigator != null)
            {
                if (navigator.UniformId.Segment.Axis.AxisId == FormReferenceAxisId ||
                    navigator.UniformId.Segment.Axis.AxisId == FormInstanceAxisId)
                {
                    return navigator;
                }
                navigator = navigator.ParentNavigator;
            }

            return null;
        }

        /// <summary>
        /// Same walk for the formset axis id; unlike in GetParentFormsetIdOrRelative, a
        /// CurrentFormset segment does not count here.
        /// </summary>
        public static INavigableByUniformId GetParentFormsetNavigator(this INavigableByUniformId navigator)
        {
            while (navigator != null)
            {
                if (navigator.UniformId.Segment.Axis.AxisId == FormsetAxisId)
                {
                    return navigator;
                }
                navigator = navigator.ParentNavigator;
            }

            return null;
        }

        /// <summary>
        /// Walks the Parent chain of the id itself, accepting either an absolute formset or a
        /// CurrentFormset segment. If none is found, including for a null id, it returns a fresh
        /// parentless CurrentFormset id, so callers never get null.
        /// </summary>
        public static IUniformId GetParentFormsetIdOrRelative(this IUniformId id)
        {
            while (id != null)
            {
                int axisId = id.Segment.Axis.AxisId;
                if (axisId == FormsetAxisId ||
                    axisId == CurrentFormsetAxisId)
                {
                    return id;
                }
                id = id.Parent;
            }
            return new UniformId(null, FormsetUniformIdAxis.CurrentFormset, null);
        }

        /// <summary>
        /// Given a context, figure out the current sheet (possibly relative to
        /// a different context or form).
        ///
        /// Differs from <see cref="ResolveToSheet2"/> w.r.t. the behavior when
        /// a form and sheet are given but it can't be resolved: this method
        /// will construct a relative sheet UniformId (relative to the current
        /// form).  Use this if calculations occur on forms other than the
        /// current one.  Use <see cref="ResolveToSheet2"/> if calculations
        /// takes place in a strict VTS manner (e.g. User Functions and Form
        /// Data in Library sheets).
        /// </summary>
        public static IUniformId ResolveRelativeSheet(INavigableByUniformId context, string formOrSheet, string form)
        {
            // With no form, an empty formOrSheet means the current sheet, and a non-empty one is
            // first tried as a sheet of the context's form.
            if (string.IsNullOrEmpty(form))
            {
                if (string.IsNullOrEmpty(formOrSheet))
                {
                    return FormsetUniformId.CurrentSheet;
                }

                var formNavigator = GetParentFormNavigator(context);
                var sheetNav = formNavigator.GetChild(FormsetUniformIdAxis.Sheet, formOrSheet);
                if (sheetNav != null)
                {
                    // Form and sheet both found
                    return FormsetUniformId.CurrentForm.CreateChildId(sheetNav.UniformId.Segment);
                }
                else
                {
                    // Sheet in first form found
                    var lookupFormId = FormsetUniformId.CurrentFormset.CreateChildId(FormsetUniformIdAxis.FormInstance, TableNameToFormKey(formOrSheet));
                    // A name that is not a sheet is read as a table name and mapped to that form's
                    // default sheet. For example, "Tax__02" with no such sheet gives
                    // CurrentFormset, then FormInstance(Tax, 2), then Sheet("Sheet1").
                    const string defaultSheetName = DefaultSheetName;
                    var sheetUniformId = lookupFormId.CreateChildId(FormsetUniformIdAxis.Sheet, defaultSheetName);
                    return sheetUniformId;
                }
            }
            else
            {
                // With a form given, formOrSheet is always taken as the sheet name, even when
                // empty, and no existence check is made.
                var lookupFormId = FormsetUniformId.CurrentFormset.CreateChildId(FormsetUniformIdAxis.FormInstance, TableNameToFormKey(form));
                var sheetUniformId = lookupFormId.CreateChildId(FormsetUniformIdAxis.Sheet, formOrSheet);
                return sheetUniformId;
            }
        }


        /// <summary>
        /// Given a context, figure out the containing sheet (possibly relative to a
        /// different context or form).
        /// </summary>
        public static IUniformId ResolveToSheet(INavigableByUniformId context, string formOrSheet, string form)
        {
            // Results come from real navigator ids and so are absolute; ids are built only for
            // names that are not found.
            if (string.IsNullOrEmpty(form))
            {
                if (string.IsNullOrEmpty(formOrSheet))
                {
                    // With neither argument, the answer is the nearest sheet ancestor of context,
                    // or null when there is none.
                    var sheetNavigator = GetParentSheetNavigator(context);
                    if (sheetNavigator == null)
                    {
                        return null;
                    }
                    else
                    {
                        return sheetNavigator.UniformId;
                    }
                }
                else
                {
                    // A name that is not a sheet of the context's form stays a sheet name, giving
                    // a virtual sheet id under that form. It is never looked up as a form, unlike
                    // in ResolveRelativeSheet and ResolveToSheet2.
                    var formNavigator = GetParentFormNavigator(context);
                    var sheetNav = formNavigator.GetChild(FormsetUniformIdAxis.Sheet, formOrSheet);
                    if (sheetNav != null)
                    {
                        // Form and sheet both found
                        return sheetNav.UniformId;
                    }
                    else
                    {
                        // Sheet in this form requested, but not found; return virtual sheet.
                        var virtualSheetId = formNavigator.UniformId.CreateChildId(FormsetUniformIdAxis.Sheet, formOrSheet);
                        return virtualSheetId;
                    }
                }
            }
            else
            {
                // The form name is parsed to a FormKey and looked up among the form instances of
                // the context's formset ancestor, which context is expected to have.
                var formKey = TableNameToFormKey(form);
                var formsetNavigator = GetParentFormsetNavigator(context);
                var formNav = formsetNavigator.GetChild(FormsetUniformIdAxis.FormInstance, formKey);
                if (formNav != null)
                {
                    // Form found
                    var formNavigator = formNav as INavigableByUniformId;
                    // The child found may not itself be navigable; in that case no sheet lookup is
                    // possible, and a virtual sheet id is built under its id.
                    if (formNavigator != null)
                    {
                        var sheetNav = formNavigator.GetChild(FormsetUniformIdAxis.Sheet, formOrSheet);
                        if (sheetNav == null)
                        {
                            // Sheet not found
                            var virtualSheetId = formNavigator.UniformId.CreateChildId(FormsetUniformIdAxis.Sheet, formOrSheet);
                            return virtualSheetId;
                        }
                        else
                        {
                            // Sheet found
                            return sheetNav.UniformId;
                        }

                    }
                    else
                    {
                        // Same formInstance/formReference doesn't support further navigation... never set default, always virtual
                        var virtFormNavigator = formNav.UniformId.CreateChildId(FormsetUniformIdAxis.Sheet, formOrSheet);
                        return virtFormNavigator;
                    }
                }
                else
                {
                    // Form not found... never set default, always virtual.
                    var formUniformId = formsetNavigator.UniformId.CreateChildId(FormsetUniformIdAxis.FormInstance, formKey);
                    // When the form is not found, both the form-instance id and the sheet id are
                    // built. An empty formOrSheet is used as is, with no Sheet1 fallback.
                    var virtualSheetId = formUniformId.CreateChildId(FormsetUniformIdAxis.Sheet, formOrSheet);
                    return virtualSheetId;
                }
            }
        }

        /// <summary>
        /// Given a context, figure out the current sheet (possibly relative to
        /// a different context or form).
        ///
        /// Differs from <see cref="ResolveRelativeSheet"/> w.r.t. the behavior
        /// when a form and sheet are given but it can't be resolved: this
        /// method will revert to resolving relative to the current calculation
        /// (e.g. User Functions and Form Data in Library sheets).  Use
        /// <see cref="ResolveRelativeSheet"/> if calculations occur on forms
        /// other than the current one.
        /// </summary>
        public static IUniformId ResolveToSheet2(INavigableByUniformId context, string formOrSheet, string form)
        {
            // Resolves against absolute ids from the context's navigators, never against
            // CurrentForm or CurrentFormset.
            if (string.IsNullOrEmpty(form))
            {
                if (string.IsNullOrEmpty(formOrSheet))
                {
                    // Takes the sheet from context.GetParentNavigator rather than from the
                    // GetParentSheetNavigator walk.
                    return context.GetParentNavigator(FormsetUniformIdAxis.Sheet).UniformId;
                }
                else
                {
                    var formNavigator = GetParentFormNavigator(context);
                    var sheetNav = formNavigator.GetChild(FormsetUniformIdAxis.Sheet, formOrSheet);
                    if (sheetNav != null)
                    {
                        // Form and sheet both found
                        return sheetNav.UniformId;
                    }
                    else
                    {
                        // Sheet in first form found
                        var lookupFormId = context.GetParentNavigator(FormsetUniformIdAxis.Formset).UniformId.CreateChildId(FormsetUniformIdAxis.FormInstance, TableNameToFormKey(formOrSheet));
                        // An unmatched name is read as a table name under the formset ancestor's
                        // absolute id and mapped to its Sheet1.
                        const string defaultSheetName = DefaultSheetName;
                        var sheetUniformId = lookupFormId.CreateChildId(FormsetUniformIdAxis.Sheet, defaultSheetName);
                        return sheetUniformId;
                    }
                }
            }
            else
            {
                // With a form given, an empty formOrSheet falls back to Sheet1; for example, form
                // "Tax" and "" gives the formset's FormInstance(Tax, 1), then Sheet("Sheet1").
                var lookupFormId = context.GetParentNavigator(FormsetUniformIdAxis.Formset).UniformId.CreateChildId(FormsetUniformIdAxis.FormInstance, TableNameToFormKey(form));
                if (lookupFormId != null)
                {
                    const string defaultSheetName = DefaultSheetName;
                    var sheetUniformId = lookupFormId.CreateChildId(FormsetUniformIdAxis.Sheet, string.IsNullOrEmpty(formOrSheet) ? defaultSheetName : formOrSheet);
                    return sheetUniformId;
                }
            }

            // Reached only when CreateChildId yields null for the form instance.
            return null;
        }
    }
}
