// Stand-in for the desktop program's active calculation engine (see ActiveFormsetFactory): a form
// of an in-memory active formset.
using System;
using System.Linq;
using System.Reactive.Subjects;
using Sollavo.Core.Collections;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Static;
using IMetadataValue = Sollavo.Core.Metadata.IMetadataValue<Sollavo.Core.Values.Variant>;
using MetadataKey = Sollavo.Core.Metadata.MetadataTypeDescriptor;

namespace ActiveFormsEngine
{
    /// <summary>
    /// A form over its data and its static calc form: a sheet for each static sheet and each data
    /// sheet, an active cell for each static cell, and a form name (or, for a cell bound within
    /// its sheet, a sheet name) for each cell's data binding name and each static name.
    /// </summary>
    public class ActiveForm : NavigableChildBase<IActiveFormset, string, FormKey>, IActiveForm
    {
        private readonly Subject<IActiveSheet> _sheetCreated = new Subject<IActiveSheet>();
        private readonly Subject<string> _sheetDeleted = new Subject<string>();

        internal ActiveForm(ActiveFormset formset, IFormData data, IStaticCalcForm calcs)
            : base(formset)
        {
            Data = data;
            Calcs = calcs;
            Sheets = new DictionaryItemProvider<string, IActiveSheet>(StringComparer.OrdinalIgnoreCase,
                name => CreateSheet(name), (sheet, name) => RenameSheet((ActiveSheet)sheet, name), sheet => _sheetDeleted.OnNext(sheet.Name));
            NamedReferences = new DictionaryItemProvider<string, INamedReference>(StringComparer.OrdinalIgnoreCase,
                name => new ActiveNamedReference<IActiveForm, FormKey>(this, name, FormsetUniformIdAxis.GlobalName));

            foreach (var staticSheet in calcs.Sheets.Items.ToList())
            {
                var sheet = Sheets.GetItem(staticSheet.Name, true);
                foreach (var staticCell in staticSheet.SpreadsheetCells.Items.ToList())
                    sheet.SpreadsheetCells.GetOrCreateItem(staticCell.Id);
                foreach (var name in staticSheet.NamedReferences.Items)
                    sheet.NamedReferences.GetItem(name.Id, true).SetIndirectReference(name.Reference);
            }
            foreach (var dataSheet in data.Sheets.Items)
                Sheets.GetItem(dataSheet.Name, true);
            foreach (var name in calcs.NamedReferences.Items)
                NamedReferences.GetItem(name.Id, true).SetIndirectReference(name.Reference);
        }

        public override FormKey Id => Data.Id;

        protected override UniformIdAxis GetUniformIdAxis() => FormsetUniformIdAxis.FormInstance;

        public IActiveFormset Formset => Parent;

        internal IFormData Data { get; }

        public FormMasterId MasterId => Data.MasterId;

        public IStaticCalcForm Calcs { get; }

        public IItemProvider<MetadataKey, IMetadataValue> MetadataValues => Data.MetadataValues;

        public IItemProvider<string, IActiveSheet> Sheets { get; }

        public IItemProvider<string, INamedReference> NamedReferences { get; }

        public IObservable<IActiveSheet> SheetCreated => _sheetCreated;

        public IObservable<string> SheetDeleted => _sheetDeleted;

        public IVariableSet VarSet => throw new NotSupportedException("The engine stand-in keeps no form variables.");

        public void InvokeMacro(string macroName)
        {
            throw new NotSupportedException("The engine stand-in runs no macros.");
        }

        private IActiveSheet CreateSheet(string name)
        {
            var sheet = new ActiveSheet(this, Data.Sheets.GetItem(name, true), Calcs.Sheets.GetItem(name, true), Sheets.Count);
            _sheetCreated.OnNext(sheet);
            return sheet;
        }

        private void RenameSheet(ActiveSheet sheet, string name)
        {
            Data.Sheets.ChangeKey(sheet.Name, name);
            Calcs.Sheets.ChangeKey(sheet.Name, name);
            sheet.Name = name;
        }

        public override IHasUniformId GetChild(IUniformIdSegment segment)
        {
            if (segment.Axis.AxisId == FormsetUniformIdAxis.Sheet.AxisId)
                return Sheets.GetItem(segment.GetValue<string>());
            if (segment.Axis.AxisId == FormsetUniformIdAxis.GlobalName.AxisId)
                return NamedReferences.GetItem(segment.GetValue<string>());
            return null;
        }
    }
}
