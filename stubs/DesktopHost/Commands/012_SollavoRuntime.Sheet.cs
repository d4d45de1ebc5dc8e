using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ActiveFormsEngine;
using Sollavo.Core.Matrix;
using Sollavo.Core.Storage;
using Sollavo.Core.Storage.FileSystem;
using Sollavo.Runtime;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Masters.Storage;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.ActiveModel;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Structure.Forms.StoredFormset;
using Sollavo.Runtime.Structure.Forms.StoredFormset.Storage;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.UI.ViewModel;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using Sollavo.Runtime.UI.Views.Controls;
using Sollavo.Runtime.UI.Views.Interactivity;
using Sollavo.Runtime.Values;

namespace DesktopHost
{
    /// <summary>
    /// The sheet view of the forms runtime (Sollavo.Runtime.Forms): the desktop program shows a
    /// formset through a formset view model (FormsetViewModelBase) whose form views
    /// (FormViewModelBase) get their sheet views (HierarchicalSheetViewModel, a SheetViewModel)
    /// from a form view manager (FormViewManager) over the form's presentation and its cells
    /// (CalcModelAdaptor), with the default services and an element factory that makes its
    /// RichEditViewModel cell editor; keys go through the view model's commands and its key
    /// handler (ClientAppSheetUiEventHandler). Until the lead folds this class into
    /// 012_SollavoRuntime.cs, the store is opened through that class's private
    /// OpenFormsetRepository by reflection.
    /// </summary>
    public static class SollavoRuntimeSheetCommands
    {
        /// <summary>
        /// SheetDrive masters store id form sheet action...: opens the stored formset (as
        /// FormsetOpen does) and the form's sheet view over it, then runs the actions in order:
        /// "A1=text" selects the cell, begins an edit, types the text and commits it; "tab",
        /// "shift-tab" (the tab order commands, else the Tab key's handler), "up", "down", "left",
        /// "right" (the arrow keys' handler), "goto:B3" (SetCell), "print" (active cell, selection,
        /// the cell's text as the view shows it), "show:B5" (a cell's text as the view shows it).
        /// After each action it prints what changed.
        /// </summary>
        public static int SheetDrive(string[] args)
        {
            ModuleInitializer.Run();
            using (var masters = FormMasterRepositoryFactory.CreateWithDirectoryMasters(new DirectoryInfo(args[0]), new LightFunctionLibrary<CalcValue>(), null))
            using (var repository = OpenFormsetRepository(args[1]))
            {
                var stored = repository.StoredFormsets.GetItem(FormsetId.Parse(args[2]));
                if (stored == null)
                {
                    Console.Error.WriteLine("no stored formset {0}", args[2]);
                    return 1;
                }
                var formset = new FormsetAdapter(new FormsetLoader(new ActiveFormsetFactory(masters)).Load(stored));
                var form = formset.Forms.FirstOrDefault(f => string.Equals(f.FormKey.Name, args[3], StringComparison.OrdinalIgnoreCase));
                var view = form == null ? null : CreateSheetView(formset, key => masters.Masters.Items.First(m => string.Equals(m.Id.Name, key.Name, StringComparison.OrdinalIgnoreCase)).LoadFormPresentation(), form.FormKey, args[4]);
                if (view == null)
                {
                    Console.Error.WriteLine("no sheet {0} of a form {1} in the formset and its master", args[4], args[3]);
                    return 1;
                }
                Console.WriteLine("opened {0} {1}: {2} cell elements", form.FormKey, view.Name, view.Cells.Count());
                var state = State(view);
                foreach (var action in args.Skip(5))
                {
                    Run(view, action);
                    var now = State(view);
                    Console.WriteLine("{0}: {1}", action, string.Join(", ", now.Where(p => !state.TryGetValue(p.Key, out var old) || old != p.Value || action == "print")
                        .Select(p => p.Key + " " + p.Value).DefaultIfEmpty("no change")));
                    state = now;
                }
                view.Dispose();
                return 0;
            }
        }

        /// <summary>
        /// SheetTabOrder masters form sheet cell...: what the form designer sets on a master's
        /// sheet and MastersBuild's presentation lines can't: the cells given take entries
        /// (Unlocked) and are numbered in tab order in the order given; saved into the master.
        /// </summary>
        public static int SheetTabOrder(string[] args)
        {
            using (var masters = FormMasterRepositoryFactory.CreateWithDirectoryMasters(new DirectoryInfo(args[0]), new LightFunctionLibrary<CalcValue>(), null))
            {
                var master = masters.Masters.Items.FirstOrDefault(m => string.Equals(m.Id.Name, args[1], StringComparison.OrdinalIgnoreCase));
                var presentation = master?.LoadFormPresentation();
                var sheet = presentation?.GetSheet(args[2], false);
                if (sheet == null)
                {
                    Console.Error.WriteLine("no sheet {0} of a master {1}", args[2], args[1]);
                    return 1;
                }
                int order = 0;
                foreach (var name in args.Skip(3))
                {
                    var cell = sheet.SpreadsheetCells.GetOrCreateItem(new MatrixPos(name));
                    cell.LockState = CellPresentationLockState.Unlocked;
                    cell.TabOrder = ++order;
                    Console.WriteLine("  {0}: unlocked, tab order {1}", name, order);
                }
                master.SaveFormPresentation(presentation);
                Console.WriteLine("saved {0} {1}", master.Id, sheet.Name);
                return 0;
            }
        }

        /// <summary>
        /// The sheet view as the program makes it: a formset view over the formset opens a form
        /// view for each form, whose view manager builds a sheet view for each sheet of the
        /// form's presentation (its cells through CalcModelAdaptor over the form's sheet, the
        /// default services with the cell editor); the form's sheet is made active, shown (laid
        /// out) and activated (the first cell that takes entries is selected).
        /// </summary>
        public static SheetViewModel CreateSheetView(IFormset formset, Func<FormKey, IFormPresentation> presentations, FormKey formKey, string sheetName)
        {
            var formsetView = new HostFormsetView(formset, presentations);
            formsetView.InitializeViewModel();
            var formView = formsetView.GetFormView(formKey);
            var view = formView?.SheetViews.FirstOrDefault(v => string.Equals(v.Name, sheetName, StringComparison.OrdinalIgnoreCase));
            if (view == null)
                return null;
            formsetView.ActiveSheetView = view;
            view.SheetUiEventHandler = new ClientAppSheetUiEventHandler();
            view.IsVisible = true;
            view.Activate();
            return view;
        }

        private sealed class HostFormsetView : FormsetViewModelBase<IFormset, IForm, HostFormsetView, HostFormView, HostSheetView>
        {
            private readonly Func<FormKey, IFormPresentation> _presentations;

            public HostFormsetView(IFormset formset, Func<FormKey, IFormPresentation> presentations) : base(formset)
            {
                _presentations = presentations;
            }

            public override void AddForm(FormMasterId id) => throw new NotSupportedException("forms are added to the formset, not through its view");
            public override void Recalculate() => ActiveSheetView?.Recalculate();
            public override Guid GetFormsetGuid(IFormset formset) => Guid.Empty;
            public override FormKey GetFormKey(IForm form) => form.FormKey;
            public override bool AutoOpenForm(IForm form) => true;
            public override HostFormView CreateFormView(IForm form, IFormViewManager<HostFormView> formViewManager) => new HostFormView(this, form, formViewManager);
            public override IEnumerable<IForm> GetFormsFromFormset(IFormset formset) => formset.Forms;
            public override IFormViewManager<HostFormView> GetFormViewManager(FormKey formKey) => new HostFormViewManager(Formset.GetForm(formKey), formKey, _presentations(formKey));
            public override IEnumerable<Sollavo.Runtime.Reference.IReference> GetCellPrecedents(ICellBase cell, string navigationMode) => Enumerable.Empty<Sollavo.Runtime.Reference.IReference>();
            protected override ICellBase GetCell(FormKey formKey, string definedName) => null;
            protected override ICellBase GetCell(Sollavo.Core.UniformId.IUniformId cellUniformId) => null;
            protected override FormKey GetFormKeyFromName(Sollavo.Core.UniformId.IUniformId context, string formName) => Formset.Forms.First(f => f.FormKey.Name == formName).FormKey;
        }

        private sealed class HostFormView : FormViewModelBase<IFormset, IForm, HostFormsetView, HostFormView, HostSheetView>, IInternalViewModel
        {
            private readonly IForm _form;

            public HostFormView(HostFormsetView parent, IForm form, IFormViewManager<HostFormView> formViewManager) : base(parent, form, formViewManager)
            {
                _form = form;
            }

            public override FormKey FormKey => _form.FormKey;

            public void SetIndex(int idx)
            {
            }

            protected override Sollavo.Core.UniformId.INavigableByUniformId GetViewContextForSheet(ISheetViewInfo view) =>
                (Sollavo.Core.UniformId.INavigableByUniformId)_form.Sheets.FirstOrDefault(s => string.Equals(s.Name, view.DisplayName, StringComparison.OrdinalIgnoreCase));

            protected override bool AutoOpenView(Sollavo.Core.UniformId.INavigableByUniformId viewContext, IFormViewManager<HostFormView> formViewManager, out Guid viewId)
            {
                viewId = Guid.Empty;
                return false;
            }

            protected override HostSheetView CreateView(Guid viewInfoId, Sollavo.Core.UniformId.INavigableByUniformId viewContext, IFormViewManager<HostFormView> formViewManager) =>
                (HostSheetView)formViewManager.CreateView(this, viewInfoId, viewContext);

            protected override IEnumerable<Sollavo.Core.UniformId.INavigableByUniformId> GetAllViewContexts(IForm form) => form.Sheets.Cast<Sollavo.Core.UniformId.INavigableByUniformId>();
        }

        private sealed class HostSheetView : HierarchicalSheetViewModel<IFormset, IForm, HostFormsetView, HostFormView, HostSheetView>, IInternalViewModel
        {
            public HostSheetView(HostFormView parent, ISheetViewInfo viewInfo, Sollavo.Core.UniformId.INavigableByUniformId viewContext, ISheetPresentation presentation,
                ICalcModelAdaptor calcModelAdaptor, ISheetViewModelServices services, IWatermarkProvider watermarkProvider)
                : base(parent, viewInfo, viewContext, presentation, calcModelAdaptor, services, watermarkProvider, null)
            {
            }

            public int Index { get; private set; }

            public void InternalClose() => Dispose();

            public void SetIndex(int idx) => Index = idx;
        }

        private sealed class HostFormViewManager : FormViewManager<HostFormView, IForm>
        {
            public HostFormViewManager(IForm form, FormKey formKey, IFormPresentation formPresentation) : base(form, formKey, formPresentation)
            {
            }

            public override void SetActiveFormInformation(FormKey activeForm)
            {
            }

            public override void SetPriorActiveInformation(FormKey priorActiveForm)
            {
            }

            protected override SheetViewInfoFlags GetSheetViewInfoFlags(ISheetPresentation sheetPresentation) => SheetViewInfoFlags.Page;

            protected override Sollavo.Core.UniformId.IUniformId FindContextBySheetName(string displayName) =>
                ((Sollavo.Core.UniformId.IHasUniformId)Form.Sheets.FirstOrDefault(s => string.Equals(s.Name, displayName, StringComparison.OrdinalIgnoreCase)))?.UniformId;

            protected override ISimpleSheetViewModel BuildViewWithAdaptor(HostFormView owner, ISheetViewInfo viewInfo, Sollavo.Core.UniformId.INavigableByUniformId viewContext,
                ISheetPresentation presentation, ICalcModelAdaptor adaptor, ISheetViewModelServices services) =>
                new HostSheetView(owner, viewInfo, viewContext, presentation, adaptor, services, WatermarkProvider);

            protected override ISheetViewModelServices GetSheetViewModelServices(HostFormView owner, Sollavo.Core.UniformId.INavigableByUniformId viewContext) => new EditingSheetViewModelServices();

            protected override ICalcModelAdaptor GetCalcModelAdaptor(Sollavo.Core.UniformId.INavigableByUniformId viewContext) => new CalcModelAdaptor((ISheet)viewContext);
        }

        /// <summary>
        /// Runs one action (see SheetDrive).
        /// </summary>
        public static void Run(SheetViewModel view, string action)
        {
            var keys = (ClientAppSheetUiEventHandler)view.SheetUiEventHandler;
            var pair = action.Split(new[] { '=' }, 2);
            if (pair.Length == 2)
            {
                if (view.EditingState == EditingState.Editing) view.CommitEdit();
                if (!view.SetCell(pair[0]) && !view.BeginEdit(false))
                    Console.WriteLine("  {0} can't be edited", pair[0]);
                else
                {
                    foreach (var c in pair[1]) view.ActiveEditControl.SendChar(c);
                    if (!view.CommitEdit()) Console.WriteLine("  commit refused: {0}", pair[1]);
                }
                return;
            }
            switch (action)
            {
                case "tab":
                case "shift-tab":
                    var before = view.ActiveViewPosition;
                    view.ExecuteCommand(action == "tab" ? SheetViewModelCommands.NextCellInTabOrder : SheetViewModelCommands.PrevCellInTabOrder, ActiveElement(view));
                    // No cell with a tab order: the Tab key's own order (the sheet's TabOrder).
                    if (!view.ActiveViewPosition.Equals(before))
                        Console.WriteLine("  moved by the tab order command");
                    else
                    {
                        if (view.EditingState == EditingState.Editing) view.CommitEdit();
                        if (action == "tab") keys.NavigateTabForward(view); else keys.NavigateTabBackward(view);
                        Console.WriteLine("  moved by the Tab key's handler");
                    }
                    break;
                case "up": Arrow(view, () => keys.NavigateUp(view)); break;
                case "down": Arrow(view, () => keys.NavigateDown(view)); break;
                case "left": Arrow(view, () => keys.NavigateLeft(view)); break;
                case "right": Arrow(view, () => keys.NavigateRight(view)); break;
                case "print":
                    break;
                default:
                    if (action.StartsWith("goto:"))
                    {
                        if (view.EditingState == EditingState.Editing) view.CommitEdit();
                        view.SetCell(action.Substring(5));
                    }
                    else if (action.StartsWith("show:"))
                        Console.WriteLine("  {0} shows \"{1}\"", action.Substring(5), CellText(view, new MatrixPos(action.Substring(5))));
                    else
                        Console.WriteLine("  unknown action {0}", action);
                    break;
            }
        }

        private static void Arrow(SheetViewModel view, Action key)
        {
            if (view.EditingState == EditingState.Editing) view.CommitEdit();
            key();
        }

        /// <summary>
        /// The element the view's commands take: the active cell's element (the cell the view
        /// focuses; the active cell model's CellElement is set by the view's bindings only).
        /// </summary>
        private static SheetViewModelElement ActiveElement(SheetViewModel view)
        {
            var pos = view.ActiveViewPosition.PresentationModelPosition;
            return (SheetViewModelElement)view.ActiveCellModel?.CellElement
                ?? view.Cells.FirstOrDefault(c => (c.CellPresentation as IMatrixCellPresentation)?.MergedRange.Contains(pos) == true);
        }

        /// <summary>Active cell, selection, editing state and the active cell's text as the view shows it.</summary>
        public static Dictionary<string, string> State(SheetViewModel view)
        {
            var range = (view.Selection.ActiveRange as SelectedRangeViewModel)?.Range;
            var pos = view.ActiveViewPosition.PresentationModelPosition;
            return new Dictionary<string, string>
            {
                { "active", view.Selection.ActiveCell == null ? "none" : pos.ToString(false, false) },
                { "selection", range == null ? "none" : range.Value.ToString() },
                { "editing", view.EditingState.ToString() },
                { "text", view.Selection.ActiveCell == null ? "" : "\"" + CellText(view, pos) + "\"" },
            };
        }

        /// <summary>The text of the cell element at POS (what the sheet shows), or "" with none.</summary>
        public static string CellText(SheetViewModel view, MatrixPos pos)
        {
            var element = view.Cells.FirstOrDefault(c => (c.CellPresentation as IMatrixCellPresentation)?.MergedRange.Contains(pos) == true);
            return element == null ? "" : element.DisplayValue;
        }

        /// <summary>
        /// The program's services: the defaults, with an element factory whose cell editor is the
        /// RichEditViewModel (the default factory makes none, so no cell could be edited).
        /// </summary>
        private sealed class EditingSheetViewModelServices : DefaultSheetViewModelServices
        {
            public override IViewModelElementFactory GetViewModelElementFactory()
            {
                return new EditingViewModelElementFactory();
            }
        }

        private sealed class EditingViewModelElementFactory : DefaultViewModelElementFactory, IViewModelElementFactory
        {
            public new IEditControlView CreateCellEditControl(SheetViewModel viewModel, ICellBase element, ICellPresentation cellPresentation, ISheetViewModelServices services, bool isSubCellElement)
            {
                return new RichEditViewModel(viewModel, services) { CellPresentation = cellPresentation, Cell = element, IsSubCellElement = isSubCellElement };
            }
        }

        private static StoredFormsetRepositoryContainer OpenFormsetRepository(string folder)
        {
            // The store's layout as FormsetStore writes it (SollavoRuntimeFormsCommands).
            var method = typeof(SollavoRuntimeFormsCommands).GetMethod("OpenFormsetRepository", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            return (StoredFormsetRepositoryContainer)method.Invoke(null, new object[] { folder, null });
        }
    }
}
