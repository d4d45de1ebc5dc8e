/*
 * Acts as the WPF view model for one spreadsheet sheet. It owns a SheetViewModelController, which
 * it builds with itself as the layout target. The layout callbacks (the Create* methods, Reset and
 * AfterRefresh) fill Items, EmbeddedControls and the border list, and caches keyed by sheet-unique
 * id let a repeated id reuse its element. Selection changes resolve the selected cell
 * presentation, its backing model cell and its effective element. Editing follows a None → Created
 * → Editing state machine through CreateEdit, BeginEdit, CommitEdit and CancelEdit. The scroll and
 * zoom bars feed the viewport, and RefreshScrollbars writes the viewport back to them after each
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Practices.Composite.Events;
using Sollavo.Core;
using Sollavo.Core.Diagnostics;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Core.Windows;
using Sollavo.Runtime.Calculation.Reference;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Presentation.Layout.Text;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using Sollavo.Runtime.UI.ViewModel.Sheet.Interactivity;
using Sollavo.Runtime.UI.Views.Controls;
using Sollavo.Runtime.UI.Views.Interactivity;
using Color = System.Windows.Media.Color;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class SheetViewModel : SimpleSheetViewModelBase, IFocusable,
        ISupportUiEventHandler<SheetViewModel>, ISheetViewModelTarget, IHasExpandedSections, IDisposable
    {
        #region IDisposable
        /// <summary>
        /// The finalizer passes false, so the controller is left alone; Dispose(false) only sets
        /// the disposed flag.
        /// </summary>
        ~SheetViewModel()
        {
            Dispose(false);
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Repeated calls do nothing once _disposed is set. The controller is disposed only on an
        /// explicit Dispose call, never from the finalizer.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed) return;

            if (disposing)
            {
                _controller.Dispose();
            }

            _disposed = true;
        }
        
        #endregion
        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();

        private const double _defaultFontSize = 12;
        private const string _defaultFontFamily = "Arial";
        /// <summary>
        /// Exact colors that GetStatefulCellBackground compares cell backgrounds against to pick a
        /// replacement brush.
        /// </summary>
        private static readonly Color mxFieldColor = Color.FromArgb(255, 0, 255, 255);
        private static readonly Color atxYellowColor = Color.FromArgb(255, 255, 255, 204);

        /// <summary>
        /// Bitmaps keyed by graphic Id. Reset does not clear this cache, so an image graphic keeps
        /// its bitmap across refreshes.
        /// </summary>
        private readonly Dictionary<int, BitmapImage> _bitmapDictionary = new Dictionary<int, BitmapImage>();
        private readonly List<BorderElement> _borders = new List<BorderElement>();
        /// <summary>
        /// Maps a sheet-unique id to the element made for it, so repeated create calls for one id
        /// return the same element and add it to Items or EmbeddedControls only once. Reset empties
        /// it.
        /// </summary>
        private readonly Dictionary<ViewPosId, CellElementBase> _cellDictionary = new Dictionary<ViewPosId, CellElementBase>();
        /// <summary>
        /// Cells whose presentation is positioned rather than matrix-based. HitTestCell checks
        /// these first. A create call appends here even when it reuses a cached element.
        /// </summary>
        private readonly List<CellElementBase> _positionedCells = new List<CellElementBase>();

        private readonly EditableCellElement _activeCellModel;
        private readonly IViewModelElementFactory _elementFactory;
        private readonly string _sheetName;
        private readonly IWatermarkProvider _watermarkProvider;
        /// <summary>
        /// Fixed scroll extent of 20 by 20 inches that RefreshScrollbars uses as the bar bounds.
        /// Nothing in this class reassigns it.
        /// </summary>
        private RectDimension _scrollRange = new RectDimension(Dimension.FromInches(20), Dimension.FromInches(20));
        private readonly SheetViewModelObservableSubjectHost _sheetViewModelEvents = new SheetViewModelObservableSubjectHost();
        /// <summary>
        /// Text block elements reused by sheet-unique id. Its cache-hit counters are logged in
        /// ViewChanged and reset in Reset.
        /// </summary>
        private readonly Dictionary<ViewPosId, TextBlockElement> _textBlockDictionary = new Dictionary<ViewPosId, TextBlockElement>();

        private ViewPosId _activeViewPos;
        private bool _disposed;
        private bool _isSubCellElement;
        /// <summary>
        /// Set only while OnScroll or OnZoom runs. If RefreshScrollbars is reached during that
        /// move, it then leaves the bar's Value alone instead of overwriting the value the user
        /// just set.
        /// </summary>
        private bool _scrolling;
        private bool _zooming;
        /// <summary>
        /// Lets InitializeCellFocus scroll an existing selection into view only on the first
        /// activation.
        /// </summary>
        private bool _firstUILoad = true;
        protected readonly Sollavo.Runtime.UI.Views.Interactivity.FocusManager _focusManager = new Sollavo.Runtime.UI.Views.Interactivity.FocusManager();
        protected EditingState _editingState;
        protected readonly SheetViewModelController _controller;
        private Dictionary<string, RecordCursorViewModel> _recordCursors = new Dictionary<string, RecordCursorViewModel>(StringComparer.OrdinalIgnoreCase);
        private double _scaleX = 1;
        private double _scaleY = 1;

        private Sollavo.Runtime.Presentation.ICellPresentation _selectedCellPresentation;
        private Sollavo.Runtime.Calculation.Values.ICellBase _selectedActiveModelCell;
        private Sollavo.Runtime.Calculation.Values.IRuntimeElement _selectedActiveModelElement;

        private Sollavo.Runtime.UI.Views.Controls.IEditControlView _activeEditControl;
        private bool _wantsFocus;

        /// <summary>
        /// The sheet size falls back to letter size when the presentation reports zero. The
        /// controller must be built before the header sizes, which read its viewport mapping. The
        /// scroll, zoom and selection handlers are attached last, after all the collections they
        /// touch exist.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public SheetViewModel(ISheetViewInfo viewInfo, INavigableByUniformId viewContext,
            ISheetPresentation presentation,
            ICalcModelAdaptor calcModelAdaptor,
            ISheetViewModelServices services,
            IWatermarkProvider watermarkProvider,
            ISheetSectionCursorProvider sheetSectionCursorProvider)
            : base(viewInfo, viewContext)
        {
            _focusManager.Add(this);
            _watermarkProvider = watermarkProvider;
            _sheetName = presentation.Name;
            CalcModelAdaptor = calcModelAdaptor;
            Services = services;
            _elementFactory = Services.GetViewModelElementFactory();
            NavigationServices = Services.GetNavigationServices();

            // A zero width or height means no size is set, so the sheet falls back to 8.5 by 11
            // inches.
            Dimension sheetWidth = presentation.Width == Dimension.Zero ? Dimension.FromInches(8.5) : presentation.Width;
            Dimension sheetHeight = presentation.Height == Dimension.Zero ? Dimension.FromInches(11.0) : presentation.Height;

            // The mapping starts at 96 device pixels per inch on both axes.
            IViewportMapping viewportMapping = Sollavo.Core.Layout.ViewportMapping.Create(sheetWidth, sheetHeight, 96, 96);

            _controller = new SheetViewModelController(this,
                services.GetTextMetricCalculator(),
                CalcModelAdaptor, presentation, viewportMapping,
                services.GetValueFormattingServices(),
                sheetSectionCursorProvider
            );

            VerticalScrollBar = new ScrollBarView();
            HorizontalScrollBar = new ScrollBarView();
            ZoomScrollBar = new ScrollBarView();

            Selection = new SelectionViewModel(this);

            RowHeaders = new ObservableCollection<HeaderViewModel>();
            ColumnHeaders = new ObservableCollection<HeaderViewModel>();
            // Header sizes are given in inches and turned into device pixels; at 96 pixels per
            // inch, half an inch gives 48 pixels.
            RowHeaderWidth = _controller.ViewportMapping.ToDeviceHorizontalLength(Dimension.FromInches(.5));
            // This uses the horizontal conversion too, so 0.25 inch gives 24 pixels at 96 pixels
            // per inch.
            ColumnHeaderHeight = _controller.ViewportMapping.ToDeviceHorizontalLength(Dimension.FromInches(.25));

            Items = new ObservableCollection<SheetViewModelElement>();
            EmbeddedControls = new ObservableCollection<SheetViewModelElement>();

            // The shared in-cell editor element starts hidden. Reset removes it from Items and
            // AfterRefresh adds it back.
            _activeCellModel = new EditableCellElement(this, Services)
            {
                Visibility = Visibility.Hidden
            };

            Sheet = this;

            HorizontalScrollBar.PropertyChanged += HorizontalScrollBarChanged;
            VerticalScrollBar.PropertyChanged += VerticalScrollBarChanged;
            ZoomScrollBar.PropertyChanged += ZoomScrollBarChanged;

            // Every selection change sets WantsFocus and recomputes the selected cell state
            // through OnSelectionChanged.
            Selection.SelectionChanged += SelectionChanged;


            _wantsFocus = true;
            NotifyBeforeOverriding = true;
            ShowFormulaInCellEditor = false;
            CommitCheckBoxChangesImmediately = true;
            ActiveCellEditorBackground = new SolidColorBrush(Color.FromArgb(255, 255, 255, 192));
            PrintAreaBackground = Brushes.White;
            OutsidePrintAreaBackground = new SolidColorBrush(Color.FromArgb(255, 196, 209, 215));
            DefaultCellBackground = new SolidColorBrush(Color.FromArgb(255, 217, 231, 245));
            OverriddenCellBackground = new SolidColorBrush(Color.FromArgb(255, 255, 153, 204));
            EstimatedCellBackground = new SolidColorBrush(Color.FromArgb(255, 204, 153, 255));
        }

        /// <summary>
        /// Forwards to the controller, which does the text measuring with the text metric
        /// calculator it received.
        /// </summary>
        public LayedOutTextBlock LayoutTextBlock(ILayedOutText text, bool useTextBaseline)
        {
            return _controller.LayoutTextBlock(text, useTextBaseline);
        }

        #region IHasFormsetUniqueId Members

        public virtual IUniformId UniformId
        {
            get
            {
                // A new id is built on every read, from ViewInstanceId on the sheet-view-instance
                // axis, with a null parent.
                return new UniformId(null, FormsetUniformIdAxis.SheetViewInstance, ViewInstanceId);
            }
        }
        #endregion

        public IEditControlView ActiveEditControl
        {
            get { return _activeEditControl; }
            // Moves focus-manager registration from the old control to the new one. Then it raises
            // the font properties, since both are derived from the control.
            private set
            {
                if (_activeEditControl != null)
                    _focusManager.Remove(_activeEditControl);
                if (value != null)
                    _focusManager.Add(value);

                _activeEditControl = value;

                OnPropertyChanged("ActiveEditControl");
                OnPropertyChanged("ActiveCellEditorFontFamily");
                OnPropertyChanged("ActiveCellEditorFontSize");
            }
        }

        public ViewPosId ActiveViewPosition
        {
            get { return _activeViewPos; }
        }

        public ICellBase SelectedActiveModelCell
        {
            get { return _selectedActiveModelCell; }
        }

        public IRuntimeElement SelectedActiveModelElement
        {
            get { return _selectedActiveModelElement; }
        }

        public ICellPresentation SelectedCellPresentation
        {
            get { return _selectedCellPresentation; }
        }

        public bool SelectedElementIsSubCellElement
        {
            get { return _isSubCellElement; }
        }

        public bool ShowHiddenRowsAndColumns
        {
            get { return _controller.ShowHiddenRowsAndColumns; }
            set { _controller.ShowHiddenRowsAndColumns = value; }
        }

        public bool NotifyBeforeOverriding { get; set; }
        public bool CommitCheckBoxChangesImmediately { get; set; }
        public bool ShowFormulaInCellEditor { get; set; }

        public bool IsInEditDefaultsMode { get; set; }

        #region Brushes
        public Brush ActiveCellEditorBackground { get; set; }
        public Brush PrintAreaBackground { get; set; }
        public Brush OutsidePrintAreaBackground { get; set; }
        public Brush DefaultCellBackground { get; set; }

        public Brush OverriddenCellBackground { get; set; }
        public Brush EstimatedCellBackground { get; set; }

        /// <summary>
        /// Checks run in order and the first match wins. A solid fill in the first marker color
        /// gives OutsidePrintAreaBackground even for an unbound cell. For a bound cell, overridden
        /// comes before estimated, and estimated before the second marker color. A bound overridden
        /// cell with a cyan-like fill therefore gets OverriddenCellBackground. A brush property set
        /// to null turns its rule off.
        /// </summary>
        public virtual Brush GetStatefulCellBackground(CellElement cell)
        {
            if (cell == null) return null;

            var sb = cell.Background as SolidColorBrush;
            if (cell.CellFormat.PatternStyle == CellPatternStyle.Solid && sb != null &&
                sb.Color == atxYellowColor)
                return OutsidePrintAreaBackground;

            // An unbound cell keeps its own background unless the first marker rule matched.
            if (cell.BoundCell == null) return cell.Background;

            if (OverriddenCellBackground != null && cell.BoundCell.IsOverridden)
                return OverriddenCellBackground;

            if (EstimatedCellBackground != null && cell.BoundCell.IsEstimated())
                return EstimatedCellBackground;

            if (DefaultCellBackground != null &&
                sb != null && sb.Color == mxFieldColor)
                return DefaultCellBackground;

            return cell.Background;
        }
        #endregion

        public double ActiveCellEditorFontSize
        {
            // Converts the editor's font size, or 12 WPF units when the control gives none, to
            // pixels with the current horizontal scale. Zooming therefore resizes the editor text,
            // and ViewChanged raises this property.
            get
            {
                Dimension fontSize;
                var editControl = ActiveEditControl as RichEditViewModel;
                if (editControl != null && editControl.CellPresentation != null && editControl.CellPresentation.TextFormat != null)
                    fontSize = editControl.CellPresentation.TextFormat.Size;
                else
                    fontSize = Dimension.FromWpf(_defaultFontSize);

                var scale = SheetLayout.HorizontalScale;
                double val = (fontSize * scale.Pixels) / scale.Length;

                return val;
            }
        }

        public string ActiveCellEditorFontFamily
        {
            // Falls back to Arial unless the active control is a rich editor whose presentation
            // has a text format.
            get
            {
                var editControl = ActiveEditControl as RichEditViewModel;
                if (editControl == null || editControl.CellPresentation == null || editControl.CellPresentation.TextFormat == null)
                    return _defaultFontFamily;

                return editControl.CellPresentation.TextFormat.Family;
            }
        }
        public IEventAggregator EventAggregator { get; set; }

        public IMatrixViewLayout ViewControl
        {
            get { return _controller.ViewControl; }
        }

        public override ISheetLayout SheetLayout
        {
            get { return _controller.SheetLayout; }
        }
        public override ISheetPresentation Presentation
        {
            get
            {
                return _controller.SheetPresentation;
            }
        }

        public SelectionViewModel Selection { get; private set; }

        #region Properties for layout

        #region Scrolling
        public ScrollBarView VerticalScrollBar { get; private set; }
        public ScrollBarView HorizontalScrollBar { get; private set; }
        public ScrollBarView ZoomScrollBar { get; private set; }
        #endregion

        #region Header Management

        private double _rowHeaderWidth;
        public double RowHeaderWidth
        {
            get { return _rowHeaderWidth; }
            set
            {
                if (_rowHeaderWidth != value)
                {
                    _rowHeaderWidth = value;
                    OnPropertyChanged("RowHeaderWidth");
                    foreach (HeaderViewModel header in RowHeaders)
                        header.Width = value;
                }
            }
        }

        private double _columnHeaderHeight;
        public double ColumnHeaderHeight
        {
            get { return _columnHeaderHeight; }
            set
            {
                if (_columnHeaderHeight != value)
                {
                    _columnHeaderHeight = value;
                    OnPropertyChanged("ColumnHeaderHeight");
                    foreach (HeaderViewModel header in ColumnHeaders)
                        header.Height = value;
                }
            }
        }

        public ObservableCollection<HeaderViewModel> RowHeaders { get; private set; }
        public ObservableCollection<HeaderViewModel> ColumnHeaders { get; private set; }

        #endregion

        #endregion

        public string Name { get { return Presentation.Name; } }

        public bool IsHidden
        {
            // Hidden when the name starts with "Hidden" or equals "CalcSheet", both
            // case-insensitive, or when the active form's HiddenSheets cell lists it. That list is
            // split on '~' and blank entries are dropped. For example, "Summary~Hidden2~" hides a
            // sheet named "summary".
            get
            {
                string sheetName = Presentation.Name;

                var hidden = sheetName.StartsWithIgnoreCase("Hidden") ||
                    sheetName.EqualsIgnoreCase("CalcSheet");

                if (hidden)
                    return true;

                var formset = FormsetViewModel.Formset as IFormset;

                // Without an IFormset or a FormAdapter for the active form, only the name rules
                // apply.
                if (formset == null) return false;

                var formAdapter = formset.GetForm(FormsetViewModel.ActiveFormView.FormKey) as FormAdapter;

                if (formAdapter == null) return false;

                var form = formAdapter.Inner;

                IReference reference;
                IActiveMatrixCell stringRef;

                // If HiddenSheets doesn't parse or resolve to a cell, the result stays with the
                // name rules.
                if (form.ParseReference("HiddenSheets", false, out reference) &&
                    form.TryResolveToCell(reference, out stringRef))
                {
                    hidden |= stringRef.Value.AsString.Split(new[] { '~' })
                        .Where(s => !string.IsNullOrWhiteSpace(s))
                        .Any(n => n.EqualsIgnoreCase(sheetName));
                }

                return hidden;
            }
        }

        public ISheetViewModelServices Services { get; private set; }

        public ObservableCollection<SheetViewModelElement> Items { get; private set; }
        public ObservableCollection<SheetViewModelElement> EmbeddedControls { get; private set; }

        public IEnumerable<BorderElement> Borders
        {
            // Borders are kept in their own list and never added to Items.
            [DebuggerStepThrough]
            get { return _borders; }
        }

        public IEnumerable<TextBlockElement> TextBlocks
        {
            // This and the other typed views below re-filter Items on each enumeration, so they
            // always reflect the current refresh.
            get { return Items.OfType<TextBlockElement>(); }
        }

        public IEnumerable<CellElement> Cells
        {
            get { return Items.OfType<CellElement>(); }
        }

        public IEnumerable<LineGraphicElement> LineGraphics
        {
            get { return Items.OfType<LineGraphicElement>(); }
        }

        public IEnumerable<IImageElement> Images
        {
            get { return Items.OfType<IImageElement>(); }
        }

        public IEnumerable<WatermarkElement> Watermarks
        {
            get { return Items.OfType<WatermarkElement>(); }
        }

        public INavigationServices NavigationServices { get; private set; }
        /// <summary>
        /// Starting with an empty delegate lets Activate raise the event without checking for
        /// subscribers.
        /// </summary>
        public event EventHandler<EventArgs> Activated = delegate { };

        public double ScaleX
        {
            get { return _scaleX; }
            // Written by OnZoom together with ScaleY. It always raises a change, even when the
            // value is the same.
            set
            {
                _scaleX = value;
                OnPropertyChanged("ScaleX");
            }
        }

        public double ScaleY
        {
            get { return _scaleY; }
            set
            {
                _scaleY = value;
                OnPropertyChanged("ScaleY");
            }
        }

        public double Width
        {
            [DebuggerStepThrough]
            get { return _controller.ViewportMapping.DeviceViewport.Width; }
        }

        public double Height
        {
            [DebuggerStepThrough]
            get { return _controller.ViewportMapping.DeviceViewport.Height; }
        }

        /// <summary>
        /// The getter reads the controller's mapping. The setter doesn't store anything here; it
        /// hands the mapping to the view control.
        /// </summary>
        public override IViewportMapping ViewportMapping
        {
            get { return _controller.ViewportMapping; }
            set { _controller.ViewControl.SetViewportMapping(value); }
        }

        public override ISheetViewDataSourceContext DataSourceContext
        {
            // A new context is built on each read from the controller's current presentation and
            // layout.
            get
            {
                return new SheetViewDataSourceContext(_controller.SheetPresentation, CalcModelAdaptor,
                    Services.GetValueFormattingServices(), new ModelAreaResolutionServices(_controller.SheetLayout));
            }
        }

        public EditableCellElement ActiveCellModel
        {
            [DebuggerStepThrough]
            get { return _activeCellModel; }
        }

        public SheetViewModelObservableSubjectHost ObservableSubjectHost
        {
            [DebuggerStepThrough]
            get { return _sheetViewModelEvents; }
        }

        /// <summary>
        /// This and the following observables pass straight through to the shared active cell
        /// editor element.
        /// </summary>
        public IObservable<CellElement> CellElementChanging
        {
            [DebuggerStepThrough]
            get { return _activeCellModel.CellElementChanging; }
        }

        public IObservable<CellElement> CellElementCommitEdit
        {
            [DebuggerStepThrough]
            get { return _activeCellModel.CellElementCommitEdit; }
        }

        public IObservable<CellElement> CellElementCancelEdit
        {
            [DebuggerStepThrough]
            get { return _activeCellModel.CellElementCancelEdit; }
        }

        public IObservable<CellElement> CellElementShowValueList
        {
            [DebuggerStepThrough]
            get { return _activeCellModel.CellElementShowValueList; }
        }

        public IObservable<CellElement> CellElementOverrideChanging
        {
            [DebuggerStepThrough]
            get { return _activeCellModel.CellElementOverrideChanging; }
        }

        public IObservable<CellElement> CellElementLockChanging
        {
            [DebuggerStepThrough]
            get { return _activeCellModel.CellElementLockChanging; }
        }

        public IObservable<CellElement> CellElementCommitEditComplete
        {
            [DebuggerStepThrough]
            get { return _activeCellModel.CellElementCommitEditComplete; }
        }

        public bool NavigationInProgress { get; set; }

        #region Editing states
        public EditingState EditingState
        {
            [DebuggerStepThrough]
            get { return _editingState; }
        }

        public ICalcModelAdaptor CalcModelAdaptor
        {
            get;
            private set;
        }

        public bool EditsOccurred { get; set; }
        #endregion


        public IEnumerable<RecordCursorViewModel> RecordCursors
        {
            get { return _recordCursors.Values; }
        }

        /// <summary>
        /// Focus is set up before Activated is raised, so handlers already see a selection when one
        /// could be made.
        /// </summary>
        public void Activate()
        {
            InitializeCellFocus();
            Activated(this, new EventArgs());
        }

        /// <summary>
        /// With a selection already present, it only scrolls, and only on the first activation.
        /// Otherwise it picks the first cell in presentation order that is unlocked or overridable,
        /// selects its merged range and scrolls to it. It begins an edit only for an unlocked cell.
        /// When no such cell exists, nothing changes.
        /// </summary>
        private void InitializeCellFocus()
        {
            if (SelectedCellPresentation != null)
            {
                if (_firstUILoad)
                {
                    ScrollIntoView(_activeViewPos);
                    _firstUILoad = false;
                }
                return;
            }
            var cells = Presentation.SpreadsheetCells.Items;
            var firstUnlockedCell = cells.FirstOrDefault(cell =>
                cell.LockState == CellPresentationLockState.Unlocked || cell.LockState == CellPresentationLockState.Overridable);
            if (firstUnlockedCell != null)
            {
                bool isFirst;
                var range = SheetLayout.GetMergedRange(firstUnlockedCell.CellPosition, out isFirst);
                Selection.SetSelection(range);
                if (EditingState != EditingState.Editing && firstUnlockedCell.LockState == CellPresentationLockState.Unlocked)
                    BeginEdit(false);
                ScrollIntoView(firstUnlockedCell.CellPosition);
            }
        }

        #region Implementation of IHasExpandedSections

        public IEnumerable<IExpandedSection> ExpandedSections
        {
            get
            {
                return SheetLayout.ExpandedSections;
            }
        }

        public IExpandedSection GetExpandedSection(ViewPosId viewPos)
        {
            return SheetLayout.GetExpandedSection(viewPos);
        }

        public void SortExpandedSection(ViewPosId viewPos)
        {
            // Does nothing when no expanded section contains the position.
            var section = GetExpandedSection(viewPos);
            if (section != null)
                section.Sort();
        }

        public IExpandedSection GetExpandedSection(string sectionName)
        {
            return SheetLayout.GetExpandedSection(sectionName);
        }

        #endregion

        public bool WantsFocus
        {
            get { return _wantsFocus; }
            // Raises a change on every set, so each selection change renotifies focus even when
            // the value is already true.
            set
            {
                _wantsFocus = value;
                OnPropertyChanged("WantsFocus");
            }
        }


        #region Implementation of IViewPresentationTarget

        /// <summary>
        /// Create a watermark element from text block layout output
        /// </summary>
        public WatermarkElement CreateWatermarkElement(LayedOutTextWatermark layoutInfo, bool updating)
        {
            // Watermarks are not cached; each call adds a new element to Items.
            WatermarkElement imageText = _elementFactory.CreateWatermarkElement(this, layoutInfo);
            Items.Add(imageText);
            return imageText;
        }

        /// <summary>
        /// Create a cell graphic element from cell layout output
        /// or carry forward current elements
        /// </summary>
        public CellGraphicElement CreateCellGraphicElement(LayedOutCell layoutInfo, bool updating)
        {
            // The factory runs only on the first request for this id; later calls reuse the cached
            // element. The cast below requires that an id is always created by the same kind of
            // creator, or it throws InvalidCastException.
            CellElementBase cellElement = _cellDictionary.GetOrAdd(layoutInfo.SheetUniqueId, () =>
            {
                CellGraphicElement image = _elementFactory.CreateCellGraphicElement(this, layoutInfo);
                Items.Add(image);

                return image;
            });

            // Positioned presentations are recorded so HitTestCell can check their bounds before
            // falling back to matrix lookup.
            if (layoutInfo.CellPresentation is IPositionedCellPresentation)
                _positionedCells.Add(cellElement);

            return (CellGraphicElement)cellElement;
        }


        /// <summary>
        /// Create a button element from text block layout output
        /// </summary>
        public ButtonElement CreateButtonCellElement(LayedOutCell layoutInfo, bool updating)
        {
            // Buttons go to EmbeddedControls rather than Items, but share the cell cache, so one
            // id yields one control.
            CellElementBase cellElement = _cellDictionary.GetOrAdd(layoutInfo.SheetUniqueId, () =>
            {
                CellElementBase button = _elementFactory.CreateButtonElement(this, layoutInfo);
                EmbeddedControls.Add(button);

                return button;
            });

            if (layoutInfo.CellPresentation is IPositionedCellPresentation)
                _positionedCells.Add(cellElement);

            return (ButtonElement)cellElement;
        }

        /// <summary>
        /// Uses factory to create concrete cell element from a text block layout output
        /// </summary>
        public CellElement CreateCellElement(ILayedOutCell layoutInfo, bool updating)
        {
            // On a cache miss, PrivateCreateCellElement builds the element and adds it to Items.
            CellElementBase cellElement = _cellDictionary.GetOrAdd(layoutInfo.SheetUniqueId,
                () => PrivateCreateCellElement(layoutInfo));

            if (layoutInfo.CellPresentation is IPositionedCellPresentation)
                _positionedCells.Add(cellElement);

            return (CellElement)cellElement;
        }

        /// <summary>
        /// Create a text element with embedded style information from a text block layout output
        /// or carry forward current elements
        /// </summary>
        public TextBlockElement CreateTextBlockElement(IHasSheetUniqueId sourceObject, bool updating)
        {
            // Used records whether the block is already in Items, so a repeated request returns it
            // without adding a duplicate.
            var textBlock = _textBlockDictionary.GetOrAdd(sourceObject.SheetUniqueId,
                () => new TextBlockElement(this));

            if (!textBlock.Used)
            {
                textBlock.Used = true;
                Items.Add(textBlock);
            }

            return textBlock;
        }

        /// <summary>
        /// Create a border graphic element with embedded style information from a text block layout output
        /// </summary>
        public BorderElement CreateBorderElement(LayedOutBorder layoutInfo, bool updating)
        {
            // Borders are never cached. Each call builds one from the laid-out screen rectangle
            // and appends it to _borders, which Reset clears.
            RectInt pos = layoutInfo.ScreenLocation;
            var border = new BorderElement(this)
            {
                Top = pos.Top,
                Left = pos.Left,
                Width = pos.Width,
                Height = pos.Height,
                Color = layoutInfo.Color,
                Style = layoutInfo.Style,
                IsHorizontal = layoutInfo.IsHorizontal
            };

            _borders.Add(border);

            return border;
        }

        public void ActiveCellChanged()
        {
            // Raises a change notification for "ActiveCellView" only; no state changes here.
            OnPropertyChanged("ActiveCellView");
        }

        public SheetViewModelElement CreateGraphicElement(LayedOutGraphic layout, bool updating)
        {
            // The layout object is cast to the subtype that matches its graphic type. Image
            // graphics reuse a bitmap cached by graphic Id. Any other graphic type returns null
            // and adds nothing to Items.
            SheetViewModelElement result;

            switch (layout.Graphic.GraphicType)
            {
                case GraphicType.Line:
                    {
                        var line = (LayedOutGraphicLine)layout;

                        result = new LineGraphicElement(this)
                        {
                            X1 = line.From.X,
                            Y1 = line.From.Y,
                            X2 = line.To.X,
                            Y2 = line.To.Y,
                            StrokeThickness = line.Width,
                            Stroke = new SolidColorBrush(line.Color),
                            Used = true
                        };
                        break;
                    }
                case GraphicType.Text:
                    {
                        var text = (LayoutOutGraphicText)layout;
                        result = new TextBlockElement(this)
                        {
                            Top = text.TextRect.Top,
                            Left = text.TextRect.Left,
                            Width = text.TextRect.Width,
                            Height = text.TextRect.Height,
                            Used = true
                        };
                        break;
                    }
                case GraphicType.Image:
                    {
                        var image = (LayedOutGraphicImage)layout;
                        // Keyed by graphic Id, so two placements of one image share a BitmapImage,
                        // and so do repeated refreshes.
                        BitmapImage bitmap = GetOrCreateBitmap(image);
                        result = new ImageElement(this)
                        {
                            Top = image.TopLeft.Y,
                            Left = image.TopLeft.X,
                            Width = image.Width,
                            Height = image.Height,
                            Image = bitmap,
                            Used = true
                        };
                        break;
                    }

                default:
                    result = null;
                    break;
            }

            if (result != null)
                Items.Add(result);

            return result;
        }


        /// <summary>
        /// Clear update marks prior to a refresh of the state, setting the shape to visible
        /// </summary>
        public void Reset()
        {
            // Everything built by the layout callbacks is dropped, including the active cell
            // editor that AfterRefresh appended. The hit counters are reset before the text block
            // cache is emptied, so the next ViewChanged logs one pass only. Bitmaps are kept.
            Items.Clear();
            EmbeddedControls.Clear();
            _borders.Clear();
            _cellDictionary.Clear();
            _textBlockDictionary.ClearCacheHitData();
            _textBlockDictionary.Clear();
            _positionedCells.Clear();
        }

        /// <summary>
        /// Notified after every refresh
        /// </summary>
        public void AfterRefresh()
        {
            // Watermarks come first, then navigation gets the current cells, then the editor
            // element is appended after all other items. The scroll bars are synced last, once the
            // viewport is settled.
            GenerateWatermark();
            NavigationServices.Initialize(Cells);
            Items.Add(ActiveCellModel);

            RefreshScrollbars();
        }

        /// <summary>
        ///  Every time the view changed, SheetViewControl can update related property used for layout
        /// </summary>
        public virtual void ViewChanged()
        {
            // Raises every layout-related property so bindings reread the mapping and size. It
            // also relayouts the selection and any open editor to the new geometry, then logs the
            // text block cache hit rate.
            Log.Trace("ViewChanged");
            OnPropertyChanged("ViewportMapping");
            OnPropertyChanged("Width");
            OnPropertyChanged("Height");
            OnPropertyChanged("ActiveCellEditorFontSize");
            Selection.UpdateLayout();

            if (this.ActiveEditControl != null)
                this.ActiveEditControl.Relayout();

            var cacheHitData = _textBlockDictionary.GetCacheHitData();
            Log.Trace(String.Format(">Refresh TextBlockHitRate: {0}% - {1} / {2}", cacheHitData.HitRate, cacheHitData.HitCount, cacheHitData.LookupCount));
        }

        public void UpdateVisibleRange(IList<PositionedRow> visiblePositionedRows, IList<PositionedColumn> visiblePositionedCols)
        {
            Log.Trace("UpdateVisibleRange");
            // Headers are matched to visible rows and columns by row or column number. The create
            // and update helpers below make new header entries or move existing ones.
            this.RowHeaders.UpdateOrderedList(visiblePositionedRows,
                CompareRowHeader,
                CreateRowHeader,
                UpdateRowHeader);

            this.ColumnHeaders.UpdateOrderedList(visiblePositionedCols,
                CompareColHeader,
                CreateColHeader,
                UpdateColHeader);
        }

        /// <summary>
        /// Notified when part of the view need to be redrawn
        /// Actual redraw is delayed and happen at next refresh
        /// </summary>
        /// <param name="region"></param>
        public void InvalidateRegion(RectInt region)
        {
            // The region isn't used; any invalidation just renotifies ViewportMapping.
            OnPropertyChanged("ViewportMapping");
        }

        #endregion

        #region Event Handling

        public ISheetUiEventHandler<SheetViewModel> SheetUiEventHandler { get; set; }

        #endregion

        #region IViewPosNavigationTarget

        public event EventHandler<System.EventArgs<ViewPosId>> BeforeScrollIntoView;

        public ViewPosId GetNextViewPosId(NextViewLocationFlags flags, ViewPosId priorLocation)
        {
            // Forwards to the controller, which works out the next position from the flags and the
            // prior location.
            return _controller.GetNextViewPosId(flags, priorLocation);
        }

        public IEnumerable<ViewPosId> GetViewIdsForElement(INavigableByUniformId viewContext, IUniformId element)
        {
            var results = _controller.GetPresentationLocationsForElement(viewContext, element);

            // The mapping is lazy, so each location is converted only when the result is
            // enumerated.
            return results.Select(MapPresentationLocationToViewIds);
        }

        private ViewPosId MapPresentationLocationToViewIds(IUniformId presentationLocation)
        {
            if (presentationLocation.Segment.Axis.Equals(FormsetUniformIdAxis.MatrixCell))
            {
                // A matrix-cell location holds a MatrixPos, which the controller turns into a view
                // position.
                var pos = presentationLocation.Segment.GetValue<MatrixPos>();
                var matrixViewPos = _controller.GetViewPosIdFromPresentationPos(pos, 0);

                return matrixViewPos;
            }
            else if (presentationLocation.Segment.Axis.Equals(FormsetUniformIdAxis.PositionedCell))
            {
                throw new NotImplementedException("Need to implement this");
            }
            else
            {
                throw new NotImplementedException("Need to implement this??");
            }
        }

        public bool ScrollIntoView(MatrixPos pos)
        {
            // Converts a presentation position to a view position, then uses the ViewPosId
            // overload.
            ViewPosId viewPos = _controller.GetViewPosIdFromPresentationPos(pos, 0);
            return ScrollIntoView(viewPos);
        }

        /// <summary>
        /// Scrolls to a position within the view as specified by the view position id
        /// </summary>
        public bool ScrollIntoView(ViewPosId viewPos)
        {
            // The event fires before the visibility check, so listeners hear about every request,
            // even one that needs no scrolling. A visible position returns true at once; otherwise
            // the controller's scroll result is returned.
            BeforeScrollIntoView.RaiseEvent(this, new System.EventArgs<ViewPosId>(viewPos));
            if (_controller.IsViewPosVisible(viewPos))
                return true;
            return _controller.ScrollToViewPos(viewPos);
        }

        public bool SetActiveCellView(ViewPosId sheetElement)
        {
            // The selection is left unchanged when the position can't be brought into view.
            if (!ScrollIntoView(sheetElement))
            {
                return false;
            }

            if (sheetElement.IsMatrixPos)
            {
                // Matrix positions are widened to their merged range so the whole merged block is
                // selected; positioned cells are selected directly.
                var pos = _controller.ToViewMatrixPos(sheetElement);
                bool isFirst;

                var range = SheetLayout.GetMergedRange(pos, out isFirst);

                Selection.SetSelection(range);
            }
            else
            {
                Selection.SetSelection(_controller.ToPositionedPos(sheetElement));
            }
            return true;
        }
        #endregion


        /// <summary>
        /// Last fallback for GetProxySelectedActiveModelCell; the base returns null, so no edit
        /// starts for cells without a model backing.
        /// </summary>
        protected virtual ICellBase GetTrampolineActiveModelCell(ICellPresentation cellPresentation, ViewPosId activeViewPosition)
        {
            return null;
        }

        private CellElementBase PrivateCreateCellElement(ILayedOutCell layoutInfo)
        {
            CellElementBase cell = _elementFactory.CreateCellElement(this, layoutInfo);

            Items.Add(cell);
            return cell;
        }

        private BitmapImage GetOrCreateBitmap(LayedOutGraphicImage image)
        {
            return _bitmapDictionary.GetOrAdd(image.Graphic.Id, key => image.CreateBitmapImage());
        }

        private void GenerateWatermark()
        {
            // Nothing is laid out when there is no provider or no watermark names this sheet. The
            // name match uses plain string equality.
            if (_watermarkProvider == null)
                return;

            var layedOutWatermarks = _watermarkProvider.Watermarks
                .Where(wdi => wdi.SheetName == _sheetName).ToList();

            if (!layedOutWatermarks.Any())
                return;

            _controller.LayoutWatermarks(layedOutWatermarks);
        }

        protected virtual void OnSelectionChanged()
        {
            // The active position is reset first and recomputed from the active selection item. A
            // range selection uses its head cell. Its presentation comes from the controller, or
            // from the trampoline hook when the controller has none. A positioned selection uses
            // the cell's own id and presentation.
            int recordNum = 0;
            _activeViewPos = default(ViewPosId);

            var range = Selection.ActiveCell as SelectedRangeViewModel;
            if (range != null)
            {
                _activeViewPos = range.HeadCellViewPosId();

                _selectedCellPresentation = _controller.GetMatrixCellPresentationFromPresentationModelPos(_activeViewPos.PresentationModelPosition) 
                    ?? GetTrampolineCellPresentation(_activeViewPos.PresentationModelPosition);
                recordNum = _activeViewPos.RecordNum;
            }
            else
            {
                var positioned = Selection.ActiveCell as SelectedPositionedCellViewModel;
                if (positioned != null)
                {
                    _activeViewPos = positioned.Cell.SheetUniqueId;
                    _selectedCellPresentation = positioned.Cell;
                }
            }

            // Only a positive record number moves the expanded section's cursor to that record.
            if (recordNum > 0)
            {
                var section = GetExpandedSection(_activeViewPos);
                if (section != null)
                    section.Cursor.ActiveSectionPos = recordNum;
            }

            // The backing cell is kept only when ResolveBackingCell returns a non-null binding.
            // The effective element is resolved for the same record, and the isSubElement flag it
            // returns decides whether edits go through a sub-element proxy.
            if (_selectedCellPresentation != null && _selectedCellPresentation.BoundCellId != null)
            {
                ICellBase cbase;
                var bound = CalcModelAdaptor.ResolveBackingCell(_selectedCellPresentation.BoundCellId, out cbase);
                _selectedActiveModelCell = (bound != null) ? cbase : null;
                bool isSubElement;

                _selectedActiveModelElement = CalcModelAdaptor.ResolveEffectiveElement(
                    _selectedCellPresentation.BoundCellId, recordNum, out isSubElement);

                _isSubCellElement = isSubElement;
            }
            else
            {
                _selectedActiveModelCell = null;
                _selectedActiveModelElement = null;
                _isSubCellElement = false;
            }

            // All derived selection properties are renotified together after the fields are
            // updated.
            OnPropertyChanged("ActiveViewPosition");
            OnPropertyChanged("SelectedActiveModelCell");
            OnPropertyChanged("SelectedActiveModelElement");
            OnPropertyChanged("SelectedCellPresentation");
            OnPropertyChanged("SelectedElementIsSubCellElement");
            OnPropertyChanged("SelectedCellHasJumpToTargets");
        }

        #region Jump to targets

        public bool SelectedCellHasJumpToTargets
        {
            // This always reports false.
            get { return false; }
        }

        public ICommand JumpToCommand
        {
            get
            {
                // A new command is built on each read; executing it raises
                // DirectNavigationRequested with the command parameter as the cell.
                return new SollavoDelegateCommand<ICellBase>(c =>
                {
                    DirectNavigationRequested.RaiseEvent(this, new System.EventArgs<ICellBase>(c));
                });
            }
        }

        #endregion
        

        #region Focus
        public void SetFocus(IFocusable focusable)
        {
            _focusManager.SetFocus(focusable);
        }
        #endregion


        private void SelectionChanged(object sender, EventArgs e)
        {
            WantsFocus = true;

            OnSelectionChanged();
        }

        public MatrixPos ScreenToCellPosition(Point point)
        {
            // Screen coordinates are truncated to integers before lookup; for example (10.7, 3.2)
            // becomes (10, 3).
            return _controller.SheetLayout.ScreenPosToMatrixPos(new PointInt
            {
                X = (int)point.X,
                Y = (int)point.Y
            });
        }

        #region Scrollbar Updates
        private void VerticalScrollBarChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Value changes scroll the view; changes to other bar properties, such as
            // RefreshScrollbars setting limits, are ignored.
            if (e.PropertyName == "Value")
                OnScroll();
        }

        private void HorizontalScrollBarChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
                OnScroll();
        }

        private void ZoomScrollBarChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
                OnZoom();
        }

        private void OnScroll()
        {
            // The bar values are in inches and become the model viewport's left and top offsets.
            _scrolling = true;
            ViewControl.MoveModelViewport(Dimension.FromInches(HorizontalScrollBar.Value),
                                       Dimension.FromInches(VerticalScrollBar.Value));
            _scrolling = false;
        }

        private void OnZoom()
        {
            // Both scales get the bar value, but the horizontal pixel scale gets an extra 10/9. A
            // zoom of 0.9 gives a horizontal factor of 1.0 and a vertical factor of 0.9.
            _zooming = true;
            ScaleX = ZoomScrollBar.Value;
            ScaleY = ZoomScrollBar.Value;
            ViewControl.SetScale(PixelScale.Create(96, ZoomScrollBar.Value * 10 / 9),
                PixelScale.Create(96, ZoomScrollBar.Value));

            _zooming = false;
        }

        private void RefreshScrollbars()
        {
            // The maximum is the extent minus the visible height, so Value is the viewport's top
            // edge. A 20-inch extent with 6 inches visible gives a maximum of 14.
            VerticalScrollBar.Minimum = _scrollRange.Top.Inches;
            VerticalScrollBar.Maximum = (_scrollRange.Bottom() -
                                                          ViewportMapping.ModelViewport.Height).Inches;

            // While OnScroll is running the user's value is kept; otherwise the bar follows the
            // viewport.
            if (!_scrolling)
                VerticalScrollBar.Value = ViewportMapping.ModelViewport.Top.Inches;

            VerticalScrollBar.ViewportSize =
                ViewportMapping.ModelViewport.Height.Inches;

            HorizontalScrollBar.Minimum = _scrollRange.Left.Inches;
            HorizontalScrollBar.Maximum = (_scrollRange.Right() - ViewportMapping.ModelViewport.Width).Inches;

            if (!_scrolling)
                HorizontalScrollBar.Value = ViewportMapping.ModelViewport.Left.Inches;

            HorizontalScrollBar.ViewportSize = ViewportMapping.ModelViewport.Width.Inches;


            // Zoom runs from a tenth to ten times. The current value is read back from the
            // horizontal scale at 96 DPI, with the 10/9 factor set in OnZoom taken out.
            ZoomScrollBar.Minimum = .1;
            ZoomScrollBar.Maximum = 10;
            if (!_zooming)
                ZoomScrollBar.Value = _controller.ViewportMapping.GetHorizontalScale().ScaleFactor(96) * 9 / 10;
            ZoomScrollBar.ViewportSize = 0;
        }

        #endregion


        public ICellPresentation HitTestCell(Point pt, out MatrixPos pos, out MatrixRange range)
        {
            // The matrix position and merged range are always filled in, even when a positioned
            // cell is returned. Positioned cells are tested in insertion order and the first whose
            // bounds contain the point wins. Otherwise the presentation at the range's Cell1 is
            // returned.
            pos = ScreenToCellPosition(pt);
            bool isFirst;
            range = SheetLayout.GetMergedRange(pos, out isFirst);

            foreach (var cell in _positionedCells)
            {
                if (cell.Contains(pt))
                    return cell.CellPresentation;
            }
            return GetCellPresentationFromMatrixPos(range.Cell1);
        }

        public ICellPresentation GetCellPresentationFromMatrixPos(MatrixPos pos)
        {
            return _controller.GetMatrixCellPresentationFromViewPos(pos);
        }

        /// <summary>
        /// Used to programmatically set the cell location
        /// </summary>
        public bool SetCell(string cellPosition)
        {
            // Blank text, an active edit or an unparseable position each return false without
            // changing the selection.
            if (string.IsNullOrWhiteSpace(cellPosition))
                return false;

            if (EditingState == EditingState.Editing) return false;

            MatrixPos pos;
            if (!MatrixPos.TryParse(cellPosition, out pos)) return false;

            return SetCell(pos);
        }

        /// <summary>
        /// Find matrix location by matrix reference
        /// </summary>
        public bool SetCell(MatrixPos pos)
        {
            // With no presentation at the position, the merged range is still selected. Positioned
            // and matrix presentations go to their own overloads, and any other kind selects just
            // the single position. The result is true only if both the selection and BeginEdit
            // succeed.
            bool ok = false;
            ICellPresentation matrixCell = GetCellPresentationFromMatrixPos(pos);
            if (matrixCell == null)
            {
                bool isFirst;
                var range = SheetLayout.GetMergedRange(pos, out isFirst);
                ok = Selection.SetSelection(range);
            }
            else if (matrixCell is IPositionedCellPresentation)
                return SetCell((IPositionedCellPresentation)matrixCell);
            else if (matrixCell is IMatrixCellPresentation)
                return SetCell((IMatrixCellPresentation)matrixCell);
            else
                ok = Selection.SetSelection(pos.AsRange());
            return ok && BeginEdit(false);
        }

        /// <summary>
        /// Attempts to select the specified matrix cell and places the cell in edit mode
        /// </summary>
        public bool SetCell(IMatrixCellPresentation cell)
        {
            if (cell == null) return false;
            // Selects the cell's whole merged range, so a click inside a merge selects the whole
            // merge.
            bool ok = Selection.SetSelection(cell.MergedRange);
            return ok && BeginEdit(false);
        }

        /// <summary>
        /// Attempts to select the specified positioned cell and places the cell in edit mode
        /// </summary>
        public bool SetCell(IPositionedCellPresentation cell)
        {
            if (cell == null) return false;

            bool ok = Selection.SetSelection(cell);

            return ok && BeginEdit(false);
        }

        /// <summary>
        /// Fallback for OnSelectionChanged when the controller has no presentation at a position;
        /// the base returns null.
        /// </summary>
        protected virtual ICellPresentation GetTrampolineCellPresentation(MatrixPos pos)
        {
            return null;
        }

        public void ExecuteCommand(ICommand command, object parameter)
        {
            // A command that reports it can't run is skipped silently.
            if (command.CanExecute(parameter))
                command.Execute(parameter);
        }

        #region Header updates
        private HeaderViewModel CreateColHeader(PositionedColumn col)
        {
            // Column headers sit at the top. Their height follows ColumnHeaderHeight and Index
            // holds the column number CompareColHeader sorts by.
            return new HeaderViewModel
            {
                Left = col.StartPixel,
                Top = 0,
                Height = _columnHeaderHeight,
                Width = col.PixelWidth,
                Text = ColHeaderText(col),
                Index = col.ColumnNumber
            };
        }

        private static int CompareColHeader(HeaderViewModel col1, PositionedColumn col2)
        {
            return col1.Index.CompareTo(col2.ColumnNumber);
        }

        private static string ColHeaderText(PositionedColumn source)
        {
            // A positive record adds it in brackets after the column label; a record of zero or
            // less shows the label alone.
            return source.Id.Record <= 0 ?  MatrixReferenceParser.ColNumToString( source.Id.Index)
                : String.Format("{0} [{1}]", MatrixReferenceParser.ColNumToString( source.Id.Index), source.Id.Record);
        }

        private static string RowHeaderText(PositionedRow source)
        {
            // Row 5 with record 2 gives "5 [2]"; row 5 with record 0 gives "5".
            return source.Id.Record <= 0 ? source.Id.Index.ToString()
                : String.Format("{0} [{1}]", source.Id.Index, source.Id.Record);
        }

        private static void UpdateColHeader(HeaderViewModel dest, PositionedColumn source)
        {
            dest.Left = source.StartPixel;
            dest.Width = source.PixelWidth;
            dest.Text = ColHeaderText(source);
        }

        private static void UpdateRowHeader(HeaderViewModel dest, PositionedRow source)
        {
            dest.Top = source.StartPixel;
            dest.Height = source.PixelHeight;
            dest.Text = RowHeaderText(source);
        }

        private HeaderViewModel CreateRowHeader(PositionedRow row)
        {
            return
                new HeaderViewModel
                {
                    Left = 0,
                    Top = row.StartPixel,
                    Height = row.PixelHeight,
                    Width = _rowHeaderWidth,
                    Text = RowHeaderText(row),
                    Index = row.RowNumber
                };
        }

        private static int CompareRowHeader(HeaderViewModel row1, PositionedRow row2)
        {
            return row1.Index.CompareTo(row2.RowNumber);
        }

        #endregion

        #region ISheetViewModelTarget
        public override void Refresh()
        {
            // Hidden views skip both the layout refresh and the cursor rebuild. Cursors are
            // rebuilt after the controller refresh so they see the new expanded sections.
            if (!IsVisible)
                return;

            Log.Trace(String.Format("Refresh:{0}", Name));
            _controller.Refresh();

            BuildRecordCursorList();
        }
        #endregion ISheetViewModelTarget

        public RectInt GetActiveCellLocation()
        {
            {
                // The layout is updated before reading the position so the rectangle matches the
                // current viewport. With no active cell it returns RectInt.Empty.
                var range = Selection.ActiveCell as SelectedRangeViewModel;
                if (range != null)
                {
                    range.UpdateLayout();
                    return range.Position;
                }
            }
            {
                var positioned = Selection.ActiveCell as SelectedPositionedCellViewModel;
                if (positioned != null)
                {
                    positioned.UpdateLayout();
                    return positioned.Position;
                }
            }

            return RectInt.Empty;
        }


        #region Cell Editing
        /// <summary>
        /// The base returns None. An override that returns Created makes CancelEdit and CommitEdit
        /// create a fresh editor, without starting an edit, after each close.
        /// </summary>
        public virtual EditingState GetDefaultEditingState()
        {
            return EditingState.None;
        }

        public virtual bool CreateEdit()
        {
            // Only valid from None. It creates the editor for the current selection without
            // starting an edit and moves to Created only when a control came back. Calling it in
            // Created or Editing throws.
            switch(EditingState)
            {
                case EditingState.None:
                    ActiveEditControl = Services.GetViewModelElementFactory().CreateCellEditControl(
                        this, GetProxySelectedActiveModelCell(),
                        SelectedCellPresentation, Services, SelectedElementIsSubCellElement);
                    
                    if (ActiveEditControl != null)
                    {
                        _editingState = EditingState.Created;
                        return true;
                    }
                    return false;
                case EditingState.Created:
                case EditingState.Editing:
                    throw new InvalidOperationException();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public virtual ICellBase GetProxySelectedActiveModelCell()
        {
            // A backing cell is used directly, or wrapped with its element when the selection is a
            // sub-element. Without one, an element alone is wrapped as a cell. If neither exists,
            // the trampoline hook decides.
            if (SelectedActiveModelCell != null)
            {
                if (!_isSubCellElement)
                {
                    return SelectedActiveModelCell;
                }
                return new SubElementAsCellProxy(SelectedActiveModelCell, SelectedActiveModelElement);
            }
            else if (SelectedActiveModelElement != null)
            {
                return new RuntimeElementAsCellProxy(SelectedActiveModelElement);
            }
            return GetTrampolineActiveModelCell(SelectedCellPresentation, ActiveViewPosition);
        }

        #region Commands

        private void NotifyCellOverride(CellOverrideEventArgs e)
        {
            // The event is raised only when notification is on and the presentation is
            // overridable. The cell must also not be overridden yet, so it fires once before the
            // first override.
            if (!NotifyBeforeOverriding) return;

            if (e == null) return;
            if (e.Cell == null) return;
            if (e.CellPresentation == null) return;

            if (e.CellPresentation.LockState != CellPresentationLockState.Overridable)
                return;
            if (e.Cell.IsOverridden)
                return;

            CellOverriding.RaiseEvent(this, e);

        }

        public event EventHandler<CellOverrideEventArgs> CellOverriding;
        public event EventHandler<System.EventArgs<ICellBase>> DirectNavigationRequested;

        public virtual bool BeginEdit(bool useFormulaBar)
        {
            // EditsOccurred is cleared at the start of every attempt that has an active selection.
            if (this.Selection.ActiveCell == null) return false;

            EditsOccurred = false;

            switch (EditingState)
            {
                // From None it gets a model cell and gives override listeners a chance to cancel
                // by setting Handled. It asks confirmation subscribers whether editing is allowed,
                // then creates the edit control. It reaches Editing only if the control's
                // BeginEdit succeeds, which gets true unless the formula bar is used.
                case EditingState.None:
                    var cell = GetProxySelectedActiveModelCell();
                    if (cell == null) return false;

                    var args = new CellOverrideEventArgs(cell, SelectedCellPresentation);
                    NotifyCellOverride(args);

                    if (args.Handled) return false;

                    var cellLockType = SelectedCellPresentation == null
                        ? default(CellPresentationLockState) : SelectedCellPresentation.LockState;

                    var editArgs = new BeginEditConfirmationEventArgs(true, cellLockType, cell.IsOverridden);
                    _sheetViewModelEvents.OnNextBeginEditConfirmation(editArgs);
                    if (!editArgs.IsEditAllowed)
                        return false;

                    var factory = Services.GetViewModelElementFactory();

                    ActiveEditControl = factory.CreateCellEditControl
                        (this, cell, SelectedCellPresentation, Services, SelectedElementIsSubCellElement);

                    if (ActiveEditControl != null && ActiveEditControl.BeginEdit(!useFormulaBar))
                    {
                        _editingState = EditingState.Editing;
                        return true;
                    }
                    return false;

                case EditingState.Created:
                    // An editor already made by CreateEdit is only started, with no override or
                    // confirmation checks.
                    if (ActiveEditControl.BeginEdit(!useFormulaBar))
                    {
                        _editingState = EditingState.Editing;
                        return true;
                    }
                    return false;
                case EditingState.Editing:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Cancels the current edit. The control will be removed from the screen, all changes will be discarded
        /// No change will be sent to the runtime.
        /// </summary>
        public virtual void CancelEdit()
        {
            EditsOccurred = false;

            switch (EditingState)
            {
                case EditingState.None:
                    break;
                case EditingState.Created:
                    ActiveEditControl = null;
                    SetFocus(this);
                    _editingState = EditingState.None;
                    break;
                case EditingState.Editing:
                    ActiveEditControl.CancelEdit();
                    ActiveEditControl = null;
                    SetFocus(this);
                    _editingState = EditingState.None;

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // When the default state is Created, a fresh editor is prepared for the next cell.
            if (GetDefaultEditingState() == EditingState.Created)
                CreateEdit();
        }

        public virtual bool CommitEdit()
        {
            // In Editing, the control always gets PrepareForCommit, but CommitEdit runs only when
            // edits occurred. If that commit fails, false is returned and the control and Editing
            // state stay as they were.
            switch (EditingState)
            {
                case EditingState.None:
                    break;
                case EditingState.Created:
                    ActiveEditControl = null;
                    _editingState = EditingState.None;
                    SetFocus(this);
                    break;
                case EditingState.Editing:
                    ActiveEditControl.PrepareForCommit();
                    if (EditsOccurred)
                    {
                        if (!ActiveEditControl.CommitEdit())
                            return false;
                    }
                    ActiveEditControl = null;
                    _editingState = EditingState.None;
                    SetFocus(this);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            if (GetDefaultEditingState() == EditingState.Created)
                CreateEdit();

            // EditsOccurred is cleared only after a successful close, so a failed commit keeps the
            // flag.
            EditsOccurred = false;
            return true;
        }

        #endregion


        #endregion

        public void Recalculate()
        {
            CalcModelAdaptor.Recalculate();
        }

        public void InvalidateCell(ICellBase cell)
        {
            // The controller gets the changed cell and updates the sheet's view of it.
            _controller.CellValueUpdated(cell);
        }

        public virtual void ReportEditTextSelectionChanged(int selectionStart, int selectionLength)
        {
            // default no-op
        }

        public virtual void ReportEditTextChanged(string text)
        {
            // default no-op
        }

        internal void SetGlobalName(string identifier, IUniformId uniformId)
        {
            CalcModelAdaptor.SetGlobalName(identifier, uniformId);
        }

        public bool BeginSelectionChange()
        {
            // end any active edit operation
            var ok = CommitEdit();

            return ok;
        }

        public bool SupportsAddRows()
        {
            throw new NotImplementedException();
        }

        private void BuildRecordCursorList()
        {
            // One view model per distinct cursor Id; sections that share a cursor all use the view
            // model made for the first of them.
            _recordCursors = new Dictionary<string, RecordCursorViewModel>();

            foreach (IExpandedSection section in ExpandedSections)
            {
                string key = section.Cursor.Id;
                RecordCursorViewModel vm;
                if (!_recordCursors.TryGetValue(key, out vm))
                {
                    vm = new RecordCursorViewModel(this, section);
                    _recordCursors[key] = vm;
                }
            }
        }

        public void HandleHideRowOrColBinding(IUniformId uniformId, MatrixAxis matrixAxis, BindingAction action)
        {
            _controller.HandleRowColVisibility(uniformId, matrixAxis, action);
        }

        public void SendDebugCommand(string cmd)
        {
            _controller.SendDebugCommand(cmd, ActiveViewPosition, SelectedActiveModelCell);
        }

        private readonly IDictionary<string, object> _automationStatus = new Dictionary<string, object>();

        public void ProcessAutomationCommand(string command, params string[] args)
        {
            // Records the call text, for example "SETCELL(B3)". Only "SETCELL" with exactly one
            // argument runs, matched case-sensitively, and its result is stored as "True" or
            // "False". Anything else stores "Invalid Command".
            _automationStatus["LastCommand"] = "{0}({1})".FormatWith(command, String.Join(", ", args));
            var status = "Invalid Command";
            if (command.Equals("SETCELL") && args.Length == 1)
            {
                status = SetCell(args[0]).ToString();
            }
            _automationStatus["LastCommandResult"] = status.ToString();
        }

        public IDictionary<string, object> GetAutomationResults()
        {
            // Returns the live status dictionary, so later commands change what callers already
            // hold.
            return _automationStatus;
        }

        /// <summary>
        /// A uniform id holding an int, always on the matrix-cell axis.
        /// </summary>
        public class IntUniformId : UniformIdBase<int>
        {
            public IntUniformId(int id)
                : base(id, FormsetUniformIdAxis.MatrixCell)
            {
            }

            public override IUniformId CreateChildId(IUniformIdSegment segment)
            {
                throw new NotImplementedException();
            }
        }
    }
}
