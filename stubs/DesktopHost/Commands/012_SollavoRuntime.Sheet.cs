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
    /// form's sheet through a SheetViewModel over the sheet's presentation and its cells
    /// (CalcModelAdaptor), with the default services and an element factory that makes its
    /// RichEditViewModel cell editor; keys go through the view model's commands and its key
    /// handler (ClientAppSheetUiEventHandler).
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
                var sheet = form?.Sheets.FirstOrDefault(s => string.Equals(s.Name, args[4], StringComparison.OrdinalIgnoreCase));
                var master = masters.Masters.Items.FirstOrDefault(m => string.Equals(m.Id.Name, args[3], StringComparison.OrdinalIgnoreCase));
                var presentation = master?.LoadFormPresentation().GetSheet(args[4], false);
                if (sheet == null || presentation == null)
                {
                    Console.Error.WriteLine("no sheet {0} of a form {1} in the formset and its master", args[4], args[3]);
                    return 1;
                }
                var view = CreateSheetView(sheet, presentation);
                Console.WriteLine("opened {0} {1}: {2} cell elements", form.FormKey, presentation.Name, view.Cells.Count());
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
        /// The sheet view as the program makes it for a form's sheet: the view info, the sheet as
        /// its view context, its cells through CalcModelAdaptor, the default services with the
        /// cell editor, no watermark, a section cursor provider of its own.
        /// </summary>
        public static SheetViewModel CreateSheetView(ISheet sheet, ISheetPresentation presentation)
        {
            var view = new SheetViewModel(new PageViewInfo(presentation), (Sollavo.Core.UniformId.INavigableByUniformId)sheet,
                presentation, new CalcModelAdaptor(sheet), new EditingSheetViewModelServices(), null, SheetSectionCursorProvider.Create());
            view.SheetUiEventHandler = new ClientAppSheetUiEventHandler();
            view.Refresh();
            return view;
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
                    if (view.ActiveViewPosition.Equals(before))
                    {
                        if (view.EditingState == EditingState.Editing) view.CommitEdit();
                        if (action == "tab") keys.NavigateTabForward(view); else keys.NavigateTabBackward(view);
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

        /// <summary>The element the view's commands take: the active cell's element.</summary>
        private static SheetViewModelElement ActiveElement(SheetViewModel view)
        {
            return (SheetViewModelElement)view.ActiveCellModel?.CellElement ?? view.ActiveCellModel;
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

        /// <summary>A form's page, the view the program opens a sheet in.</summary>
        private sealed class PageViewInfo : ISheetViewInfo
        {
            private readonly ISheetPresentation _presentation;

            public PageViewInfo(ISheetPresentation presentation)
            {
                _presentation = presentation;
            }

            public Guid Id { get; } = Guid.NewGuid();
            public string DisplayName => _presentation.Name;
            public SheetViewInfoFlags Flags => SheetViewInfoFlags.Page;
            public int SortOrder => 0;
            public string Group => string.Empty;
        }

        private static StoredFormsetRepositoryContainer OpenFormsetRepository(string folder)
        {
            // The store's layout as FormsetStore writes it (SollavoRuntimeFormsCommands).
            var method = typeof(SollavoRuntimeFormsCommands).GetMethod("OpenFormsetRepository", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            return (StoredFormsetRepositoryContainer)method.Invoke(null, new object[] { folder, null });
        }
    }
}
