/*
 * Holds the state every form view manager shares: the form, its key, two change streams for
 * available sheet views, and composite watermark and drop-table providers. Subclasses enumerate
 * and create views and track the active form through the abstract members. They also add watermark
 * providers and drop tables through the protected helpers. The Added and Removed streams only fire
 * when a caller invokes OnAvailableViewAdded or OnAvailableViewRemoved; nothing in this class
 * raises them by itself. Because they are plain Rx subjects, a subscriber sees only notifications
 * raised after it subscribes.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using Sollavo.Core.UniformId;
using Sollavo.Core.Layout;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Structure.Forms.Common;
using ViewLayout = Sollavo.Core.Layout;

namespace Sollavo.Runtime.UI.ViewModel
{
    public abstract class FormViewManagerBase<TOwner, TForm> :
        IFormViewManager<TOwner>,
        IViewStateStore
    {
        private readonly TForm _form;
        private readonly FormKey _id;

        public abstract IEnumerable<ISheetViewInfo> AllViews { get; }
        public abstract IEnumerable<IAvailableSheetView> AvailableViews { get; }
        public abstract ISimpleSheetViewModel CreateView(TOwner owner, Guid sheetViewId, INavigableByUniformId viewContext);

        /// <summary>
        /// No locations unless a subclass knows its views' layout.
        /// </summary>
        public virtual IEnumerable<IUniformId> GetViewLocations(Guid sheetViewId, INavigableByUniformId viewContext, IUniformId element)
        {
            return System.Linq.Enumerable.Empty<IUniformId>();
        }

        public abstract void SetActiveFormInformation(FormKey activeForm);

        public abstract void SetPriorActiveInformation(FormKey priorActiveForm);

        protected FormViewManagerBase(TForm form, FormKey id)
        {
            _form = form;
            _id = id;
        }

        /// <summary>
        /// Backing subject for AvailableViewAdded; exposed only as an IObservable so outside code
        /// cannot push values except through OnAvailableViewAdded.
        /// </summary>
        private readonly ISubject<IAvailableSheetView> _availableViewAdded = new Subject<IAvailableSheetView>();
        private readonly ISubject<IAvailableSheetView> _availableViewRemoved = new Subject<IAvailableSheetView>();
        /// <summary>
        /// One composite is exposed as WatermarkProvider for the manager's whole life;
        /// AddWatermarkProvider adds to it rather than replacing it.
        /// </summary>
        private readonly CompositWatermarkProvider _watermarks = new CompositWatermarkProvider();
        /// <summary>
        /// Likewise a single drop-table provider; AddDropTable adds tables to it, and callers of
        /// DropTableProvider see later additions.
        /// </summary>
        private readonly DropTableProvider _dropTables = new DropTableProvider();

        public TForm Form
        {
            get { return _form; }
        }

        public IObservable<IAvailableSheetView> AvailableViewAdded { get { return _availableViewAdded; } }
        public IObservable<IAvailableSheetView> AvailableViewRemoved { get { return _availableViewRemoved; } }

        public IWatermarkProvider WatermarkProvider
        {
            get { return _watermarks; }
        }
        public IDropTableProvider DropTableProvider
        {
            get { return _dropTables; }
        }
        protected void AddWatermarkProvider(IWatermarkProvider provider)
        {
            _watermarks.AddProvider(provider);
        }
        protected void AddDropTable(DropTable dropTable)
        {
            _dropTables.AddDropTable(dropTable);
        }

        /// <summary>
        /// Pushes the view synchronously to current subscribers of AvailableViewAdded.
        /// </summary>
        public void OnAvailableViewAdded(IAvailableSheetView view)
        {
            _availableViewAdded.OnNext(view);
        }

        public void OnAvailableViewRemoved(IAvailableSheetView view)
        {
            _availableViewRemoved.OnNext(view);
        }

        public FormKey Id
        {
            get { return _id; }
        }
    }

}
