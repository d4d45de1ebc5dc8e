// Stand-in for the desktop program's active calculation engine (see ActiveFormsetFactory): makes
// the references of formulas parsed in an in-memory active formset.
using System.Linq;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.ActiveModel;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Forms.Parser;
using Sollavo.Runtime.Parser;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Structure.Forms.Common;

namespace ActiveFormsEngine
{
    /// <summary>
    /// References made relative to the element a formula is parsed in, their ids found as the
    /// forms runtime finds them (UniformIdReferenceResolutionHelper):
    /// - a name is an indirect reference to the context sheet's name if it has one, else to the
    ///   form's (global) name; "X.Name" names the sheet X of the context form, else the form X;
    ///   outside any form, a data cell of the formset;
    /// - a cell or range is on the context sheet, or on the sheet its text names;
    /// - a lambda's argument is the argument.
    /// </summary>
    internal class ActiveParsingHost : ParsingHost
    {
        private readonly ActiveFormset _formset;

        internal ActiveParsingHost(ActiveFormset formset, LightFunctionLibrary<CalcValue> library)
            : base(library, new FormsAstParser(), formset.ReferenceCreator)
        {
            _formset = formset;
        }

        public override IReference CreateReference(INavigableByUniformId context, AstReference astReference, bool forcePortable)
        {
            switch (astReference.ReferenceType)
            {
                case AstReferenceType.LocalCell:
                case AstReferenceType.ExplicitCell:
                    var cell = (AstLocalCellReference)astReference;
                    var cellSheet = SheetId(context, (astReference as AstCellReference)?.FormOrSheet, (astReference as AstCellReference)?.Form);
                    return _referenceCreator.CreateMatrixCellReference(context.UniformId,
                        cellSheet.CreateChildId(new PortableIdSegment(FormsetUniformIdAxis.MatrixCell, cell.Cell.Position)), cell.Cell.RowIsAbsolute, cell.Cell.ColumnIsAbsolute);
                case AstReferenceType.LocalRange:
                case AstReferenceType.ExplicitRange:
                    var range = (AstLocalRangeReference)astReference;
                    return _referenceCreator.CreateRangeReference(context.UniformId,
                        SheetId(context, (astReference as AstRangeReference)?.FormOrSheet, (astReference as AstRangeReference)?.Form), range.Position,
                        range.Cell1.RowIsAbsolute, range.Cell1.ColumnIsAbsolute, range.Cell2.RowIsAbsolute, range.Cell2.ColumnIsAbsolute);
                default:
                    var name = ((AstSimpleNameReference)astReference).Name;
                    if (_lambdaArgumentStack.Any(arguments => arguments.Contains(name)))
                        return _referenceCreator.CreateSimpleReference(context.UniformId, UniformId.CreateArgumentUniformId(name));
                    var explicitName = astReference as AstNameReference;
                    var owner = explicitName == null ? null : UniformIdReferenceResolutionHelper.ResolveRelativeSheetAndForm(context, explicitName.FormOrSheet, explicitName.Form);
                    return _referenceCreator.CreateIndirectReference(context.UniformId, UniformIdReferenceResolutionHelper.CreateNameId(context, owner, name)
                        ?? _formset.UniformId.CreateChildId(new PortableIdSegment(FormsetUniformIdAxis.NamedCell, name)));
            }
        }

        /// <summary>
        /// The sheet a text names, else the context's sheet; outside any sheet, the context.
        /// </summary>
        private static IUniformId SheetId(INavigableByUniformId context, string formOrSheet, string form)
        {
            return UniformIdReferenceResolutionHelper.ResolveToSheet(context, formOrSheet, form) ?? context.UniformId;
        }
    }
}
