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
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Common;

namespace ActiveFormsEngine
{
    /// <summary>
    /// References made relative to the element a formula is parsed in:
    /// - a name is an indirect reference to the context sheet's name if it has one, else to the
    ///   form's (global) name;
    ///   "Form.Name" or "Sheet.Name" names the form (instance 1) or the sheet of the context form;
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
            var sheet = context.GetParentNavigator(FormsetUniformIdAxis.Sheet) as IActiveSheet;
            var form = sheet?.Parent ?? context.GetParentNavigator(FormsetUniformIdAxis.FormInstance) as IActiveForm;
            switch (astReference.ReferenceType)
            {
                case AstReferenceType.LocalCell:
                case AstReferenceType.ExplicitCell:
                    var cell = (AstLocalCellReference)astReference;
                    var cellSheet = SheetId(form, sheet, (astReference as AstCellReference)?.Form, (astReference as AstCellReference)?.FormOrSheet);
                    return _referenceCreator.CreateMatrixCellReference(context.UniformId,
                        cellSheet.CreateChildId(new PortableIdSegment(FormsetUniformIdAxis.MatrixCell, cell.Cell.Position)), cell.Cell.RowIsAbsolute, cell.Cell.ColumnIsAbsolute);
                case AstReferenceType.LocalRange:
                case AstReferenceType.ExplicitRange:
                    var range = (AstLocalRangeReference)astReference;
                    return _referenceCreator.CreateRangeReference(context.UniformId,
                        SheetId(form, sheet, (astReference as AstRangeReference)?.Form, (astReference as AstRangeReference)?.FormOrSheet), range.Position,
                        range.Cell1.RowIsAbsolute, range.Cell1.ColumnIsAbsolute, range.Cell2.RowIsAbsolute, range.Cell2.ColumnIsAbsolute);
                default:
                    var name = ((AstSimpleNameReference)astReference).Name;
                    if (_lambdaArgumentStack.Any(arguments => arguments.Contains(name)))
                        return _referenceCreator.CreateSimpleReference(context.UniformId, UniformId.CreateArgumentUniformId(name));
                    var explicitName = astReference as AstNameReference;
                    return _referenceCreator.CreateIndirectReference(context.UniformId, NameId(form, sheet, explicitName?.Form, explicitName?.FormOrSheet, name));
            }
        }

        private IUniformId NameId(IActiveForm form, IActiveSheet sheet, string formName, string formOrSheet, string name)
        {
            if (formOrSheet != null)
            {
                var namedForm = FormNamed(formName ?? formOrSheet);
                if (formName == null && namedForm != null)
                    return namedForm.UniformId.CreateChildId(new PortableIdSegment(FormsetUniformIdAxis.GlobalName, name));
                sheet = (namedForm ?? form)?.Sheets.GetItem(formOrSheet);
            }
            if (sheet != null && sheet.NamedReferences.GetItem(name) != null)
                return sheet.UniformId.CreateChildId(new PortableIdSegment(FormsetUniformIdAxis.LocalName, name));
            var owner = (IHasUniformId)form ?? _formset;
            return owner.UniformId.CreateChildId(new PortableIdSegment(form != null ? FormsetUniformIdAxis.GlobalName : FormsetUniformIdAxis.NamedCell, name));
        }

        private IUniformId SheetId(IActiveForm form, IActiveSheet sheet, string formName, string formOrSheet)
        {
            if (formOrSheet == null)
                return sheet?.UniformId ?? form.UniformId;
            var owner = formName != null ? FormNamed(formName) ?? form : form;
            return owner.UniformId.CreateChildId(new PortableIdSegment(FormsetUniformIdAxis.Sheet, formOrSheet));
        }

        private IActiveForm FormNamed(string name)
        {
            return _formset.Forms.GetItem(new FormKey(name, 1));
        }
    }
}
