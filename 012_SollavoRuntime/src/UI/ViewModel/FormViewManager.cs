/*
 * Adds to the simple form view manager a fixed page mapping for every sheet view model it builds.
 * BuildView first lets the subclass build the view model from a calculation-model adaptor and a
 * set of sheet services, which it also supplies. It then gives the result a viewport mapping for
 * an 8.5 by 11 inch page. Subclasses supply the adaptor, the services and the actual construction
 * through the three abstract methods.
 */
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using ViewLayout = Sollavo.Core.Layout;

namespace Sollavo.Runtime.UI.ViewModel
{
    public abstract class FormViewManager<TOwner, TForm> :
        SimpleFormViewManager<TOwner, TForm>
    {
        protected FormViewManager(TForm form,
                                  FormKey formKey,
                                  IFormPresentation formPresentation)
            : base(form, formKey, formPresentation)
        {
        }

        protected override ISimpleSheetViewModel BuildView(TOwner owner, ISheetViewInfo viewInfo, INavigableByUniformId viewContext,
                                                    ISheetPresentation presentation)
        {
            // C# evaluates arguments left to right, so GetCalcModelAdaptor runs before
            // GetSheetViewModelServices for the same view context.
            var viewVm = BuildViewWithAdaptor(owner, viewInfo, viewContext, presentation, GetCalcModelAdaptor(viewContext), 
                                              GetSheetViewModelServices(owner, viewContext));
            // The model viewport is the page size in inches, anchored at the origin.
            var rect = new ViewLayout.RectDimension
                        {
                            Top = ViewLayout.Dimension.FromWpf(0),
                            Left = ViewLayout.Dimension.FromWpf(0),
                            Width = ViewLayout.Dimension.FromInches(8.5),
                            Height = ViewLayout.Dimension.FromInches(11)
                        };
            // The device viewport is the same page in whole WPF units, truncated by the int cast;
            // with WPF's 1/96-inch unit that is 816 by 1056.
            var dRect = new ViewLayout.RectInt
                        {
                            Top = 0,
                            Left = 0,
                            Width = (int)ViewLayout.Dimension.FromInches(8.5).WpfUnits,
                            Height = (int)ViewLayout.Dimension.FromInches(11).WpfUnits,
                        };

            // This is assigned after BuildViewWithAdaptor returns, so it replaces any mapping the
            // subclass set on the view model.
            viewVm.ViewportMapping = new ViewLayout.ViewportMapping
                                         {
                                             ModelViewport = rect,
                                             DeviceViewport = dRect,
                                         };

            return viewVm;
        }

        protected abstract ISimpleSheetViewModel BuildViewWithAdaptor(TOwner owner, ISheetViewInfo viewInfo, INavigableByUniformId viewContext,
                                                        ISheetPresentation presentation, ICalcModelAdaptor adaptor, ISheetViewModelServices services);

        protected abstract ISheetViewModelServices GetSheetViewModelServices(TOwner owner, INavigableByUniformId viewContext);

        protected abstract ICalcModelAdaptor GetCalcModelAdaptor(INavigableByUniformId viewContext);
    }
}
