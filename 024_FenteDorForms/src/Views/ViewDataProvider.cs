using System;
using System.Collections.Generic;
using FenteDor.Forms.Core;

namespace FenteDor.Forms.Views
{
    /// <summary>
    /// The base singleton class for classes that provide view data
    /// </summary>
    public abstract class ViewDataProvider : Singleton<ViewDataProvider>
    {
        /// <summary>
        /// Gets the available data collection
        /// </summary>
        protected abstract ICollection<IViewFamilyData> GetAvailableData();
        private class ViewDataProviderFactory 
        {
            /// <summary>
            /// Created once, on first access to the nested class, from the configured type name.
            /// Every later call shares this instance.
            /// </summary>
            private static readonly ViewDataProvider _instance = ViewDataProvider.CreateInstance(Properties.Settings.Default.ViewDataProviderType);

            public static ViewDataProvider Instance
            {
                get { return _instance; }
            }
        }

        static private ViewDataProvider Instance
        {
            get { return ViewDataProviderFactory.Instance; }
        }
        #region Events
        /// <summary>
        /// A static event: handlers stay registered for the life of the process unless they are
        /// removed.
        /// </summary>
        static event EventHandler<ViewDataUpdatedEventArgs> DataUpdatedEvent;

        /// <summary>
        /// Event to register for view provider updates based
        /// on instances of this type.
        /// </summary>
        static public event EventHandler<ViewDataUpdatedEventArgs> DataUpdated
        {
            add { DataUpdatedEvent += value; }
            remove { DataUpdatedEvent -= value; }
        }
        /// <summary>
        /// Call this method to raise the event
        /// </summary>
        protected void OnDataUpdated()
        {
            // Copying the delegate to a local means a handler removed on another thread between
            // the check and the call cannot cause a null call.
            EventHandler<ViewDataUpdatedEventArgs> handler = DataUpdatedEvent;
            if (handler != null)
            {
                handler(this, new ViewDataUpdatedEventArgs(this));
            }

        }
        #endregion
        /// <summary>
        /// Gets the available data
        /// </summary>
        /// <returns>Returns the collection of <see cref="IViewFamilyData"/>, instances of the configured
        /// classes with any caching or synchronization</returns>
        static public ICollection<IViewFamilyData> GetViewFamilyDataItems()
        {
            // Each call asks the provider again. No caching is done here.
            return Instance.GetAvailableData();
        }
    }
}
