using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Threading;
using FenteDor.Forms;
using FenteDor.Forms.Core;
using FenteDor.Forms.Properties;
using FenteDor.Forms.StaticData;

namespace FenteDor.Forms.Views
{
    /// <summary>
    /// Static cache of view definitions. The whole cache is rebuilt when the view data provider
    /// reports a change, either at once or after a delay that merges bursts of changes.
    /// </summary>
    public static class ViewStore
    {
        /// <summary>
        /// Pending means the timer is armed, Processing means a reload is running, and
        /// UpdateRequired means a change arrived during a reload, so another reload is due.
        /// </summary>
        private enum UpdateStatus
        {
            None,
            Pending,
            Processing,
            UpdateRequired
        }

        private static int UpdateProcessingDelay = Settings.Default.ViewUpdateProcessingDelayMilliseconds;
        private static object _sync = new object();
        /// <summary>
        /// Replaced as a whole on each reload, and volatile so readers pick up the newly built
        /// helper.
        /// </summary>
        private static volatile ViewStoreHelper _helper;
        private static volatile Timer _timer;
        private static UpdateStatus _updateStatus = UpdateStatus.None;

        private static ViewStoreHelper Helper
        {
            get { return _helper; }
        }

        static ViewStore()
        {
            // Data is loaded before subscribing, so the first change event always finds a helper
            // in place.
            LoadData();
            ViewDataProvider.DataUpdated +=
                new EventHandler<ViewDataUpdatedEventArgs>(ViewDataProvider_DataUpdated);
        }

        /// <summary>
        /// Copies each element's mask specifications from the entry static data. The flag stops the
        /// same specifications being added twice on later requests.
        /// </summary>
        private static ViewDefinition ResolveMaskSpecifications(ViewDefinition viewDefinition)
        {
            if (viewDefinition.MaskSpecificationsResolved)
            {
                return viewDefinition;
            }

            EntryStaticData esd;

            foreach (GuiElement element in viewDefinition.GuiElements)
            {
                esd = StaticDataManager.GetEntryStaticData(element.ElementReference);
                if (esd != null)
                {
                    foreach (var ms in esd.MaskSpecifications)
                    {
                        element.MaskSpecifications.Add(ms);
                    }
                }
            }

            viewDefinition.MaskSpecificationsResolved = true;

            return viewDefinition;
        }

        private static void ViewDataProvider_DataUpdated(object sender, ViewDataUpdatedEventArgs e)
        {
            // The setting is read on every event, so changing it takes effect for the next change.
            if (Settings.Default.ViewUpdateQueueDelayEnabled)
            {
                QueueReload();
            }
            else
            {
                ReloadData();
            }
        }

        /// <summary>
        /// Each change within the delay pushes the reload back. For example, with a 500 ms delay
        /// and changes at 0 and 300 ms, one reload runs at about 800 ms.
        /// </summary>
        private static void QueueReload()
        {
            lock (_sync)
            {
                if (_timer == null)
                {
                    _updateStatus = UpdateStatus.Pending;

                    _timer = new Timer(DoQueuedReload, null,
                        UpdateProcessingDelay, Timeout.Infinite);
                }
                else if (_updateStatus == UpdateStatus.Processing)
                {
                    _updateStatus = UpdateStatus.UpdateRequired;
                }
                else if (_updateStatus != UpdateStatus.UpdateRequired)
                {
                    _updateStatus = UpdateStatus.Pending;
                    _timer.Change(UpdateProcessingDelay, Timeout.Infinite);
                }
            }
        }

        /// <summary>
        /// Runs on the timer's thread. It schedules one more reload if changes arrived meanwhile;
        /// otherwise it disposes the timer so the next change creates a new one.
        /// </summary>
        private static void DoQueuedReload(object state)
        {
            lock (_sync)
            {
                if (_updateStatus != UpdateStatus.Pending || _timer == null)
                {
                    return;
                }
                _updateStatus = UpdateStatus.Processing;
            }
            ReloadData();
            lock (_sync)
            {
                if (_updateStatus == UpdateStatus.UpdateRequired)
                {
                    _updateStatus = UpdateStatus.Pending;
                    _timer.Change(UpdateProcessingDelay, Timeout.Infinite);
                }
                else
                {
                    _updateStatus = UpdateStatus.None;
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }

        private static void LoadData()
        {
            // A new helper is built and swapped in, rather than the current data being changed in
            // place.
            _helper = ViewStoreHelper.Create();
        }

        public static void ReloadData()
        {
            LoadData();
        }

        private static ICollection<ViewFamily> GetFamilesWithViews(string moduleName)
        {
            List<ViewFamily> result = new List<ViewFamily>();

            DataRowView[] rows = Helper.FamiliesByModule.FindRows(moduleName);
            Guid familyId;
            foreach (DataRowView row in rows)
            {
                familyId = ((ViewStoreDataSet.ViewFamilyModulesRow)row.Row).FamilyId;
                result.Add(GetViewFamily(familyId));
            }
            return result;
        }

        /// <summary>
        /// A family appears once for each listed module that maps to it, so the result can contain
        /// duplicates.
        /// </summary>
        public static ICollection<ViewFamily> GetFamilesWithViews(IEnumerable<string> moduleNames)
        {
            List<ViewFamily> result = new List<ViewFamily>();

            foreach (string moduleName in moduleNames)
            {
                result.AddRange(GetFamilesWithViews(moduleName));
            }

            return result;
        }


        /// <summary>
        /// Gets a <see cref="ViewFamily">ViewFamily</see> specified by its identifier.
        /// </summary>
        /// <param name="familyId">A <see cref="Guid">Guid</see> identifying the
        /// view family to retrieve.</param>
        /// <returns>A <c>ViewFamily</c> object.</returns>
        public static ViewFamily GetViewFamily(Guid familyId)
        {
            ViewStoreDataSet.ViewFamiliesRow row = Helper.Data.ViewFamilies.FindById(familyId);

            return row.ViewFamily;
        }

        /// <summary>
        /// Gets a <see cref="ViewFamily">ViewFamily</see> specified by its name.
        /// </summary>
        /// <param name="familyName">The name of the view family to retrieve.</param>
        /// <exception cref="ArgumentOutOfRangeException">No view family data defined for <paramref name="familyName" />.</exception>
        /// <returns>A <c>ViewFamily</c> object.</returns>
        public static ViewFamily GetViewFamily(string familyName)
        {
            DataRowView[] rows = Helper.FamiliesByName.FindRows(familyName);

            if (rows.Length == 0)
            {
                throw new ArgumentOutOfRangeException("familyName", string.Format("No View data defined for {0}.", familyName));
            }

            // When several families share a name, the first row is used.
            return ((ViewStoreDataSet.ViewFamiliesRow)rows[0].Row).ViewFamily;
        }

        /// <summary>
        /// Gets a <see cref="ViewDefinition">ViewDefinition</see> specified by its identifier.
        /// </summary>
        /// <param name="descriptorId">A <see cref="Guid">Guid</see> identifying the
        /// view definition to retrieve.</param>
        /// <returns></returns>
        public static ViewDefinition GetViewDefinition(Guid descriptorId)
        {
            // An empty Guid is rejected with a ViewException before any lookup.
            if (descriptorId == Guid.Empty)
            {
                throw new ViewException(Resources.ViewStoreMissingDescriptorId);
            }

            DataRowView[] viewRows = Helper.ViewsById.FindRows(descriptorId);
            ViewStoreDataSet.ViewFamilyMembersRow viewRow = (ViewStoreDataSet.ViewFamilyMembersRow)viewRows[0].Row;

            // Unlike the name-based overload, this overload resolves the mask specifications.
            return ResolveMaskSpecifications(viewRow.ViewDefinition);
        }

        /// <summary>
        /// Gets a <see cref="ViewDefinition">ViewDefinition</see> specified by its identifier.
        /// </summary>
        /// <param name="descriptor"></param>
        /// <returns></returns>
        public static ViewDefinition GetViewDefinition(ViewDescriptor descriptor)
        {
            return GetViewDefinition(descriptor.Id);
        }

        /// <summary>
        /// Gets a <see cref="ViewDefinition">ViewDefinition</see> specified by its family name, view name and culture.
        /// </summary>
        /// <param name="familyName">A string containing the family name for the view definition to
        /// retrieve. Cannot be null or empty.</param>
        /// <param name="viewName">A string containing the name of the view definition to
        /// retrieve. Cannot be null or empty.</param>
        /// <param name="culture">A <see cref="System.Globalization.CultureInfo">CultureInfo</see>
        /// object that represent the culture to use to format the data defined in the requested
        /// view definition.</param>
        /// <returns></returns>
        public static ViewDefinition GetViewDefinition(string familyName, string viewName, System.Globalization.CultureInfo culture)
        {
            // The key order must match the ViewsByName columns: family name, view name, culture.
            object[] values = new object[] { familyName, viewName, culture };
            DataRowView[] viewRows = Helper.ViewsByName.FindRows(values);

            if (viewRows.Length == 0)
            {
                return null;
            }

            // Returned without resolving the mask specifications.
            return ((ViewStoreDataSet.ViewFamilyMembersRow)viewRows[0].Row).ViewDefinition;
        }
    }
}
