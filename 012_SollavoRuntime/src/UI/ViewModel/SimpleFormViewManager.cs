/*
 * Builds a form view manager from a form presentation, with one view info per sheet. Each view
 * info gets a new random id, the sheet's index as sort order, and flags from the subclass.
 * CreateView looks the id up among these infos and hands the info and its presentation to the
 * subclass's BuildView. The available views pair each info with a context the subclass finds by
 * sheet display name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.UI.ViewModel
{
    public abstract class SimpleFormViewManager<TOwner, TForm> : FormViewManagerBase<TOwner, TForm>
    {
        private readonly IEnumerable<SheetViewInfo> _allViews;
        private readonly IEnumerable<IAvailableSheetView> _availableViews;
        private readonly IFormPresentation _formPresentation;

        protected SimpleFormViewManager(TForm form, FormKey formKey, IFormPresentation formPresentation)
            : base(form, formKey)
        {
            _formPresentation = formPresentation;
            // ToList fixes the generated ids once; a lazy sequence would draw new Guids on each
            // enumeration, and CreateView could not find ids handed out earlier.
            // GetSheetViewInfoFlags runs here, during base construction, before a subclass
            // constructor body.
            _allViews = _formPresentation.Sheets.Items.Select(CreateViewInfo).ToList();
            // Left lazy: FindContextBySheetName runs on each enumeration of AvailableViews, not in
            // the constructor, and each pass yields new AvailableSheetView objects.
            _availableViews = _allViews.Select(v => new AvailableSheetView(v, FindContextBySheetName(v.DisplayName)));
        }

        private SheetViewInfo CreateViewInfo(ISheetPresentation p)
        {
            // The sheet's Index becomes the sort order, so open sheet views follow sheet order.
            return new SheetViewInfo(Guid.NewGuid(), p, GetSheetViewInfoFlags(p), p.Index);
        }

        public override IEnumerable<ISheetViewInfo> AllViews
        {
            get { return _allViews; }
        }

        public override IEnumerable<IAvailableSheetView> AvailableViews
        {
            get { return _availableViews; }
        }

        public override ISimpleSheetViewModel CreateView(TOwner owner, Guid sheetViewId, INavigableByUniformId viewContext)
        {
            SheetViewInfo viewInfo = _allViews.FirstOrDefault(si => si.Id == sheetViewId);
            if (viewInfo == null)
            {
                // An id not issued by this manager throws instead of returning null.
                throw new KeyNotFoundException();
            }
            var viewVm = BuildView(owner, viewInfo, viewContext, viewInfo.SheetPresentation);

            return viewVm;
        }

        protected abstract SheetViewInfoFlags GetSheetViewInfoFlags(ISheetPresentation sheetPresentation);
        protected abstract ISimpleSheetViewModel BuildView(TOwner owner, ISheetViewInfo viewInfo, INavigableByUniformId viewContext,
                                                    ISheetPresentation presentation);
        protected abstract IUniformId FindContextBySheetName(string displayName);
    }
}
