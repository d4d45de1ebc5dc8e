/*
 * Holds several small runtime pieces that work independently of each other. Input validation
 * services read a cell's metadata to choose partial and final validation rule names and a maximum
 * length, then build an input validator around a shared validation engine. Form and formset
 * extensions pass cell-value observation on to the formset, keyed by the form's key, and resolve
 * uniform ids to cells. A design-time cell view model builds one text-edit view model per cell
 * property and keeps them in creation order. A watermark element copies laid-out watermark data
 * into notifying properties, and a WPF canvas draws an X while its IsChecked property is true.
 */
namespace Sollavo.Runtime.Calculation.Validation
{
    /// <summary>
    /// Turns a cell into a validator. GetInputValidator asks GetRulesForCell for the rule names and
    /// the length. Both methods are virtual, so a subclass can change either the lookup or the
    /// validator that gets built.
    /// </summary>
    public class InputValidationServices : IInputValidationServices
    {
        public const string DefaultPartialName = "DefaultPartial";

        public const string DefaultFinalName = "DefaultFinal";

        /// <summary>
        /// Passed unchanged to every validator this service creates, so all of them hold the same
        /// engine instance.
        /// </summary>
        private readonly IValidationEngine _validationEngine;

        public InputValidationServices(IValidationEngine validationEngine)
        {
            _validationEngine = validationEngine;
        }

        public virtual IInputValidator GetInputValidator(Sollavo.Runtime.Calculation.Values.ICellBase cell)
        {
            string partialInputRule;
            string finalInputRule;
            int maxLength;
            // The three values come back through out parameters, so any override of
            // GetRulesForCell must assign every one of them before returning.
            GetRulesForCell(cell, out partialInputRule, out finalInputRule, out maxLength);
            // A new validator is built on each call, and nothing is cached per cell.
            return new InputValidator(partialInputRule, finalInputRule, maxLength, _validationEngine);
        }

        /// <summary>
        /// Each of the three settings falls back on its own. For example, a cell whose metadata has
        /// only a MaxLength entry holding 20 yields "DefaultPartial", "DefaultFinal" and 20.
        /// </summary>
        protected virtual void GetRulesForCell(Sollavo.Runtime.Calculation.Values.ICellBase cell, out string partialInputRule, out string finalInputRule, out int maxLength)
        {
            // A null cell gets every default, and no metadata is read.
            if (cell == null)
            {
                // These literals hold the same text as DefaultPartialName and DefaultFinalName, as
                // do the fallbacks further down.
                partialInputRule = "DefaultPartial";
                finalInputRule = "DefaultFinal";
                maxLength = 0;
                return;
            }
            var metadata = cell.Metadata;
            var partialValue = metadata.GetMetadataValue(Sollavo.Runtime.Structure.Forms.Common.StandardRuntimeMetadata.PartialInputValidator);
            var finalValue = metadata.GetMetadataValue(Sollavo.Runtime.Structure.Forms.Common.StandardRuntimeMetadata.InputValidator);
            var maxLengthValue = metadata.GetMetadataValue(Sollavo.Runtime.Structure.Forms.Common.StandardRuntimeMetadata.MaxLength);
            // A metadata value that is present must be an IValue<Variant>; any other type makes
            // this cast throw InvalidCastException. The Variant is then read as a string here, and
            // as an Int32 for the length below.
            partialInputRule = (partialValue != null ? ((Sollavo.Core.IValue<Sollavo.Core.Values.Variant>)partialValue).Value.AsString : "DefaultPartial");
            finalInputRule = (finalValue != null ? ((Sollavo.Core.IValue<Sollavo.Core.Values.Variant>)finalValue).Value.AsString : "DefaultFinal");
            // 0 is the length passed to the validator for a cell with no MaxLength entry.
            maxLength = (maxLengthValue != null ? ((Sollavo.Core.IValue<Sollavo.Core.Values.Variant>)maxLengthValue).Value.AsInt32 : 0);
        }
    }
}

namespace Sollavo.Runtime.Structure.Forms.Client
{
    public static class IFormExtensions
    {
        /// <summary>
        /// Observation goes to the form's formset, scoped by the form's FormKey.
        /// </summary>
        public static System.IObservable<ICell> ObserveCellValue(this IForm form, System.Collections.Generic.IEnumerable<string> cellNames)
        {
            return form.Formset.ObserveCellValue(form.FormKey, cellNames);
        }

        public static System.IObservable<ICell> ObserveCellValue(this IForm form, params string[] cellNames)
        {
            // The cast to IEnumerable makes this call bind to the overload above. Without it, the
            // string[] argument would match this params overload exactly, and the method would
            // call itself without end.
            return ObserveCellValue(form, (System.Collections.Generic.IEnumerable<string>)cellNames);
        }

        public static ICell Cell(this IForm form, Sollavo.Core.UniformId.IUniformId id)
        {
            var resolved = Sollavo.Core.UniformId.UniformIdExtensions.ResolveId(form, id);
            // Returns null when the id resolves to something that is not an ICell, because the
            // result is converted with as rather than with a cast.
            return resolved as ICell;
        }
    }

    public static class IFormsetExtensions
    {
        /// <summary>
        /// Lets callers list cell names as separate arguments after the form key.
        /// </summary>
        public static System.IObservable<ICell> ObserveCellValue(this IFormset formset, Sollavo.Runtime.Structure.Forms.Common.FormKey key, params string[] cellNames)
        {
            return formset.ObserveCellValue(key, cellNames);
        }
    }

    public partial class CellMatrixPosUniformId : Sollavo.Core.UniformId.UniformIdBase<Sollavo.Core.Matrix.MatrixPos>
    {
        /// <summary>
        /// Tags the wrapped matrix position with the MatrixCell axis of the formset ids.
        /// </summary>
        public CellMatrixPosUniformId(Sollavo.Core.Matrix.MatrixPos id) : base(id, Sollavo.Runtime.Structure.Forms.Common.FormsetUniformIdAxis.MatrixCell)
        {
        }
    }

    /// <summary>
    /// Offers the three usual exception constructors, and each passes its arguments straight to
    /// System.Exception.
    /// </summary>
    public class RuntimeElementException : System.Exception
    {
        public RuntimeElementException()
        {
        }

        public RuntimeElementException(string message) : base(message)
        {
        }

        public RuntimeElementException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }
}

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public partial class DefaultPresentationModelServices : IPresentationModelServices
    {
    }
}

namespace Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime
{
    /// <summary>
    /// TypeDescriptor asks the named provider for this type's properties and attributes instead of
    /// reflecting over the class directly.
    /// </summary>
    [System.ComponentModel.TypeDescriptionProviderAttribute(typeof(CellPresentationViewModelTypeDescriptionProvider))]
    public class CellPresentationViewModel : Sollavo.Runtime.UI.ViewModel.Sheet.Elements.SheetViewModelElementBase
    {
        private readonly SimpleTextEditViewModel _arraySourceViewModel;

        private readonly SimpleTextEditViewModel _bindingIdViewModel;

        private readonly SimpleTextEditViewModel _calculatedValueViewModel;

        private readonly SimpleTextEditViewModel _enteredValueViewModel;

        private readonly SimpleTextEditViewModel _formattedTextViewModel;

        private readonly SimpleTextEditViewModel _formulaViewModel;

        private readonly SimpleTextEditViewModel _primaryNameViewModel;

        private readonly SimpleTextEditViewModel _valueViewModel;

        private readonly SimpleTextEditViewModel _viewPositionIdViewModel;

        /// <summary>
        /// Created in a field initializer rather than in the constructor body. Field initializers
        /// run before the constructor body, and every CreateViewModel call there adds to this list.
        /// </summary>
        private readonly System.Collections.Generic.List<SimpleTextEditViewModel> _viewModels = new System.Collections.Generic.List<SimpleTextEditViewModel>();

        /// <summary>
        /// The call order below fixes the order of AllViewModels: Entered, Calculated, Value,
        /// Formula, BindingId, FormattedText, PrimaryName, ArraySource, ViewPositionId. Each editor
        /// gets a caption plus a getter and commit pair from CellPropertyAccessors, and both work
        /// on the same sheet.
        /// </summary>
        public CellPresentationViewModel(SheetViewModel sheet) : base(sheet)
        {
            _enteredValueViewModel = CreateViewModel("Entered", sheet, CellPropertyAccessors.CommitEnteredValue, CellPropertyAccessors.GetEnteredValue);
            _calculatedValueViewModel = CreateViewModel("Calculated", sheet, CellPropertyAccessors.CommitCalculatedValue, CellPropertyAccessors.GetCalculatedValue);
            _valueViewModel = CreateViewModel("Value", sheet, CellPropertyAccessors.CommitValue, CellPropertyAccessors.GetValue);
            _formulaViewModel = CreateViewModel("Formula", sheet, CellPropertyAccessors.CommitFormula, CellPropertyAccessors.GetFormula);
            _bindingIdViewModel = CreateViewModel("BindingId", sheet, CellPropertyAccessors.CommitBindingId, CellPropertyAccessors.GetBoundCellIdText);
            _formattedTextViewModel = CreateViewModel("FormattedText", sheet, CellPropertyAccessors.CommitFormattedText, CellPropertyAccessors.GetFormattedText);
            _primaryNameViewModel = CreateViewModel("PrimaryName", sheet, CellPropertyAccessors.CommitPrimaryName, CellPropertyAccessors.GetPrimaryName);
            _arraySourceViewModel = CreateViewModel("ArraySource", sheet, CellPropertyAccessors.CommitArraySource, CellPropertyAccessors.GetArraySource);
            _viewPositionIdViewModel = CreateViewModel("ViewPositionId", sheet, CellPropertyAccessors.CommitViewPosition, CellPropertyAccessors.GetViewPosition);
        }

        /// <summary>
        /// Hands out the backing list itself, typed as IEnumerable, so callers see the editors in
        /// construction order.
        /// </summary>
        public System.Collections.Generic.IEnumerable<SimpleTextEditViewModel> AllViewModels
        {
            get
            {
                return _viewModels;
            }
        }

        public SimpleTextEditViewModel ViewPositionIdViewModel
        {
            get
            {
                return _viewPositionIdViewModel;
            }
        }

        public SimpleTextEditViewModel ArraySourceViewModel
        {
            get
            {
                return _arraySourceViewModel;
            }
        }

        public SimpleTextEditViewModel ValueViewModel
        {
            get
            {
                return _valueViewModel;
            }
        }

        public SimpleTextEditViewModel CalculatedValueViewModel
        {
            get
            {
                return _calculatedValueViewModel;
            }
        }

        public SimpleTextEditViewModel EnteredValueViewModel
        {
            get
            {
                return _enteredValueViewModel;
            }
        }

        public SimpleTextEditViewModel FormulaViewModel
        {
            get
            {
                return _formulaViewModel;
            }
        }

        public SimpleTextEditViewModel BindingIdViewModel
        {
            get
            {
                return _bindingIdViewModel;
            }
        }

        public SimpleTextEditViewModel FormattedTextViewModel
        {
            get
            {
                return _formattedTextViewModel;
            }
        }

        public SimpleTextEditViewModel PrimaryNameViewModel
        {
            get
            {
                return _primaryNameViewModel;
            }
        }

        /// <summary>
        /// Builds an editor and registers it in _viewModels in one step. That way each named field
        /// can also be reached through AllViewModels. The commit delegate receives the sheet and
        /// the edited text and returns a bool.
        /// </summary>
        private SimpleTextEditViewModel CreateViewModel(string caption, SheetViewModel sheet, System.Func<SheetViewModel, string, bool> commit, System.Func<SheetViewModel, string> getter)
        {
            var simpleTextEditViewModel = new SimpleTextEditViewModel(caption, sheet, commit, getter);
            _viewModels.Add(simpleTextEditViewModel);
            return simpleTextEditViewModel;
        }
    }
}

namespace Sollavo.Runtime.UI.ViewModel.Sheet.Elements
{
    public class WatermarkElement : RectangleElement
    {
        private readonly Sollavo.Runtime.Presentation.Layout.LayedOutTextWatermark _watermark;

        private string _text;

        private bool _showOnDisplay;

        private bool _showOnPrint;

        private string _sheetName;

        private Sollavo.Runtime.Presentation.TextFormat _format;

        private double _orientation;

        private bool _autoGrow;

        /// <summary>
        /// Starts fully opaque, and the constructor replaces this with the watermark's opacity.
        /// </summary>
        private double _opacity = 1d;

        /// <summary>
        /// Position and size come straight from the watermark's ScreenRect. The remaining values go
        /// through the public setters, so each one raises its change notification during
        /// construction. SheetName is not taken from the watermark and stays null until it is set.
        /// </summary>
        public WatermarkElement(SheetViewModel viewModel, Sollavo.Runtime.Presentation.Layout.LayedOutTextWatermark watermark) : base(viewModel)
        {
            _watermark = watermark;
            base.Left = _watermark.ScreenRect.Left;
            base.Top = _watermark.ScreenRect.Top;
            base.Width = _watermark.ScreenRect.Width;
            base.Height = _watermark.ScreenRect.Height;
            Text = _watermark.Text;
            ShowOnDisplay = _watermark.ShowOnDisplay;
            ShowOnPrint = _watermark.ShowOnPrint;
            Format = watermark.Format;
            Orientation = _watermark.Orientation;
            AutoGrow = watermark.AutoGrow;
            Opacity = watermark.Opacity;
        }

        /// <summary>
        /// The setters in this class store the value and raise a notification every time, even when
        /// the new value equals the old one.
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }

        public bool ShowOnDisplay
        {
            get
            {
                return _showOnDisplay;
            }
            set
            {
                _showOnDisplay = value;
                OnPropertyChanged("ShowOnDisplay");
            }
        }

        public bool ShowOnPrint
        {
            get
            {
                return _showOnPrint;
            }
            set
            {
                _showOnPrint = value;
                OnPropertyChanged("ShowOnPrint");
            }
        }

        public string SheetName
        {
            get
            {
                return _sheetName;
            }
            set
            {
                _sheetName = value;
                OnPropertyChanged("SheetName");
            }
        }

        public Sollavo.Runtime.Presentation.TextFormat Format
        {
            get
            {
                return _format;
            }
            set
            {
                _format = value;
                OnPropertyChanged("TextFormat");
            }
        }

        public double Orientation
        {
            get
            {
                return _orientation;
            }
            set
            {
                _orientation = value;
                OnPropertyChanged("Orientation");
            }
        }

        public bool AutoGrow
        {
            get
            {
                return _autoGrow;
            }
            set
            {
                _autoGrow = value;
                OnPropertyChanged("AutoGrow");
            }
        }

        public double Opacity
        {
            get
            {
                return _opacity;
            }
            set
            {
                _opacity = value;
                OnPropertyChanged("Opacity");
            }
        }
    }
}

namespace Sollavo.Runtime.UI.Views.Controls
{
    /// <summary>
    /// THandlerContext is the type handed to the UI event handler wired up in the constructor. Each
    /// closed form of this generic class gets its own static IsCheckedProperty registration,
    /// because static fields of a generic type exist once per type argument.
    /// </summary>
    public class CheckBoxControlWithUiHandler<THandlerContext> : System.Windows.Controls.Canvas where THandlerContext : class, Sollavo.Runtime.UI.ViewModel.Sheet.Interactivity.ISupportUiEventHandler<THandlerContext>
    {
        private System.Action<System.Windows.Media.DrawingContext> _renderer;

        public CheckBoxControlWithUiHandler()
        {
            // Assigned through the property, so _renderer is already set before OnRender ever
            // runs.
            CheckRenderer = RenderDefaultCheck;
            Sollavo.Runtime.UI.Views.Interactivity.UiEventHandler<THandlerContext>.WireUp(this, Sollavo.Runtime.UI.Views.Interactivity.HostedControlType.CheckBox);
            // Once loaded, the control takes keyboard focus, so key input is routed to it.
            base.Loaded += delegate
            {
                System.Windows.Input.Keyboard.Focus(this);
            };
        }

        public bool IsChecked
        {
            get
            {
                return (bool)GetValue(IsCheckedProperty);
            }
            set
            {
                SetValue(IsCheckedProperty, value);
            }
        }

        /// <summary>
        /// Static callback registered with IsCheckedProperty. It passes the change on to the
        /// instance's virtual overload, which derived controls can override.
        /// </summary>
        private static void OnIsCheckedChanged(System.Windows.DependencyObject o, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var control = o as CheckBoxControlWithUiHandler<THandlerContext>;
            if (control != null)
            {
                control.OnIsCheckedChanged((bool)e.OldValue, (bool)e.NewValue);
            }
        }

        protected virtual void OnIsCheckedChanged(bool oldValue, bool newValue)
        {
            // Requests a new render pass, so OnRender draws or omits the check for the new value.
            InvalidateVisual();
        }

        public System.Action<System.Windows.Media.DrawingContext> CheckRenderer
        {
            get
            {
                return _renderer;
            }
            set
            {
                // Assigning null restores the built-in X instead of leaving the control without a
                // renderer.
                if (value == null)
                {
                    _renderer = RenderDefaultCheck;
                }
                else
                {
                    _renderer = value;
                }
            }
        }

        /// <summary>
        /// Draws the base canvas first and then the check on top, but only while IsChecked is true.
        /// The renderer receives the same DrawingContext.
        /// </summary>
        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (IsChecked)
            {
                CheckRenderer(drawingContext);
            }
        }

        private void RenderDefaultCheck(System.Windows.Media.DrawingContext drawingContext)
        {
            var pen = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, 2d)
            {
                StartLineCap = System.Windows.Media.PenLineCap.Round,
                EndLineCap = System.Windows.Media.PenLineCap.Round
            };
            var actualHeight = ActualHeight;
            var actualWidth = ActualWidth;
            // The X fills a centered square 6 units smaller than the shorter side. For a 30 by 20
            // control, size is 14, left is 8 and top is 3. That gives lines from (8,3) to (22,17)
            // and from (8,17) to (22,3).
            var size = System.Math.Min(actualHeight, actualWidth) - 6d;
            var left = (actualWidth - size) / 2d;
            var top = (actualHeight - size) / 2d;
            var topLeft = new System.Windows.Point(left, top);
            var bottomLeft = new System.Windows.Point(left, top + size);
            var topRight = new System.Windows.Point(left + size, top);
            var bottomRight = new System.Windows.Point(left + size, top + size);
            drawingContext.DrawLine(pen, topLeft, bottomRight);
            drawingContext.DrawLine(pen, bottomLeft, topRight);
        }

        /// <summary>
        /// Registered with a default of true, so a new control shows the check until IsChecked is
        /// set to false. Every change goes through the static OnIsCheckedChanged.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsCheckedProperty = System.Windows.DependencyProperty.Register("IsChecked", typeof(bool), typeof(CheckBoxControlWithUiHandler<THandlerContext>), new System.Windows.FrameworkPropertyMetadata(true, OnIsCheckedChanged));
    }

    /// <summary>
    /// Fixes the handler context to RichEditViewModel, giving a non-generic control type.
    /// </summary>
    public class CheckBoxControl : CheckBoxControlWithUiHandler<RichEditViewModel>
    {
    }
}
