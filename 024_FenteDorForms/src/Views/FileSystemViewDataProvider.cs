namespace FenteDor.Forms.Views
{
    using FenteDor.Core;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Collections.ObjectModel;
    /// <summary>
    /// ViewDataProvider used to retrieve view data from the file system
    /// </summary>
    internal class FileSystemViewDataProvider : ViewDataProvider
    {
        const string ViewsFileMask = "*.views";
        FileSystemWatcher _watcher = new FileSystemWatcher();

        public FileSystemViewDataProvider()
        {
            SetupFileWatcher();
        }

        /// <summary>
        /// The finalizer only detaches the handlers. The watcher may already be finalized (and so
        /// disposed) by then, so it is not switched off here.
        /// </summary>
        ~FileSystemViewDataProvider()
        {
            _watcher.Changed -= new FileSystemEventHandler(_watcher_Changed);
            _watcher.Deleted -= new FileSystemEventHandler(_watcher_Deleted);
            _watcher.Created -= new FileSystemEventHandler(_watcher_Created);
            _watcher.Renamed -= new RenamedEventHandler(_watcher_Renamed);
        }

        /// <summary>
        /// Gets the root directory for discovering view files
        /// </summary>
        /// <returns></returns>
        private String GetDirectoryRoot()
        {
            String directory = Properties.Settings.Default.RuntimeDirectory;
            // With no setting, or a path that does not exist after token replacement, the
            // application base directory is used.
            if (String.IsNullOrEmpty(directory))
            {
                directory = AppDomain.CurrentDomain.BaseDirectory;
            }
            String resolved = TokenReplacement.Default.Process(directory, TokenReplacementOptions.Replace);
            if (Directory.Exists(resolved))
            {
                return resolved;
            }
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Gets the list of view files
        /// </summary>
        /// <returns></returns>
        private String[] GetFiles()
        {
            String directory = GetDirectoryRoot();
            // Searches all subfolders, matching what the watcher covers.
            return Directory.GetFiles(directory, ViewsFileMask, SearchOption.AllDirectories);
        }

        /// <summary>
        /// Sets up the file system watcher for the directory configured in the settings
        /// </summary>
        private void SetupFileWatcher()
        {
            _watcher.IncludeSubdirectories = true;
            _watcher.Path = GetDirectoryRoot();
            // Write-time and creation-time changes raise Changed; the file-name filter lets
            // creates, deletes and renames raise their own events.
            _watcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.CreationTime | NotifyFilters.FileName;
            _watcher.Filter = ViewsFileMask;
            _watcher.Changed += new FileSystemEventHandler(_watcher_Changed);
            _watcher.Deleted += new FileSystemEventHandler(_watcher_Deleted);
            _watcher.Created += new FileSystemEventHandler(_watcher_Created);
            _watcher.Renamed += new RenamedEventHandler(_watcher_Renamed);
            // Events are turned on last, after the path, filter and handlers are set.
            _watcher.EnableRaisingEvents = true;
        }

        protected override ICollection<IViewFamilyData> GetAvailableData()
        {
            Collection<IViewFamilyData> data = new Collection<IViewFamilyData>();
            foreach (String file in GetFiles())
            {
                // One data item per file. An empty folder gives an empty collection.
                data.Add(new FileViewFamilyData(file));
            }
            return data;
        }
        #region File Watching
        /// <summary>
        /// Every kind of change only raises DataUpdated. Listeners must reload, and one save may
        /// cause several notifications.
        /// </summary>
        void _watcher_Renamed(object sender, RenamedEventArgs e)
        {
            OnDataUpdated();
        }

        void _watcher_Created(object sender, FileSystemEventArgs e)
        {
            OnDataUpdated();
        }

        void _watcher_Deleted(object sender, FileSystemEventArgs e)
        {
            OnDataUpdated();
        }

        void _watcher_Changed(object sender, FileSystemEventArgs e)
        {
            OnDataUpdated();
        }
        #endregion
    }
}
