/*
 * Supplies the default services for a sheet view model. The text metric calculator and key
 * processing services are created once per instance and returned on every call, while every other
 * getter builds a new object each time it is called. All getters are virtual, so a subclass can
 * replace any one service and keep the rest.
 */
using Sollavo.Core.Layout;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Calculation.Validation;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation.Layout.Text;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class DefaultSheetViewModelServices : ISheetViewModelServices
    {
        /// <summary>
        /// Created with the instance, so every caller of GetTextMetricCalculator shares this one
        /// calculator.
        /// </summary>
        private readonly ITextMetricCalculator _textMetrics = new WpfTextMetricCalculator();
        private readonly IKeyProcessingServices _keyProcessing = new DefaultKeyProcessingServices();

        public virtual ITextMetricCalculator GetTextMetricCalculator()
        {
            return _textMetrics;
        }

        public virtual INavigationServices GetNavigationServices()
        {
            return new DefaultElementNavigationServices();
        }

        public virtual IContextMenuServices GetContextMenuServices()
        {
            return new DefaultContextMenuServices();
        }

        public virtual IKeyProcessingServices GetKeyProcessingServices()
        {
            return _keyProcessing;
        }

        public virtual ICellValueListServices GetCellValueListServices()
        {
            return new DefaultCellValueListServices();
        }

        public virtual IInputValidationServices GetInputValidationServices()
        {
            // The factory is handed a function, so a DefaultInputValidator is built for each
            // argument c the factory passes in, not one shared validator.
            return new InputValidationServicesViaFuncFactory(c => new DefaultInputValidator(c));
        }

        public virtual IValueFormattingServices GetValueFormattingServices()
        {
            return new DefaultValueFormattingServices();
        }

        public virtual IViewModelElementFactory GetViewModelElementFactory()
        {
            return new DefaultViewModelElementFactory();
        }
    }
}
