namespace Melrilix.SyncCore
{
    using System;
    using System.IO;
    using System.Threading;

    using log4net;

    /// <summary>
    /// Allows for the scheduling and invocation of a Sync Event on the schedule.
    /// </summary>
    public class Scheduler
    {
        /// <summary>
        /// Object for retrieving the current settings for Sync
        /// </summary>
        private readonly ISettings settings;

        /// <summary>
        /// API Provider for interacting with the Remote Website
        /// </summary>
        private readonly IApiProvider apiProvider;

        /// <summary>
        /// Object for interacting with the remote assemblies / systems
        /// </summary>
        private readonly ISyncable syncable;

        /// <summary>
        /// Thread for invoking the Sync Operation
        /// </summary>
        private Thread intervalThread;

        /// <summary>
        /// Thread for checking locked configurations
        /// </summary>
        private Thread checkLockThread;

        /// <summary>
        /// Last time this sync was triggered
        /// </summary>
        private DateTime? lastTriggered;
        /// <summary>
        /// Tracks the ELS sync on its own one-minute schedule, separate from the Interval used for
        /// the main sync.
        /// </summary>
        private DateTime? lastTriggeredELS;

        /// <summary>
        /// Event waiting for a 'stop' to occur
        /// </summary>
        private ManualResetEventSlim shutdownEvent = new ManualResetEventSlim(false);

        /// <summary>
        /// Gets the Error Logger
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(Scheduler));

        /// <summary>
        /// Instantiates a new instance of the <see cref="Scheduler"/> class
        /// </summary>
        /// <param name="settings"><see cref="ISettings"/> for this Sync</param>
        /// <param name="apiProvider">Provider for interacting with the Web API</param>
        /// <param name="syncable">Provides information for interacting with remote Systems / Assemblies</param>
        public Scheduler(ISettings settings, IApiProvider apiProvider, ISyncable syncable)
        {
            this.settings = settings;
            this.apiProvider = apiProvider;
            this.syncable = syncable;
        }

        /// <summary>
        /// Starts the Scheduler in the background
        /// </summary>
        public void Start()
        {
            Log.Debug("Starting Scheduler");

            // The lock file sits beside ClientsFile, so its folder must exist before CheckTriggers
            // tries to create the lock.
            if (!Directory.Exists(Path.GetDirectoryName(this.settings.ClientsFile)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(this.settings.ClientsFile));
            }

            if (!Directory.Exists(this.settings.DataFolder))
            {
                Directory.CreateDirectory(this.settings.DataFolder);
            }

            this.intervalThread = new Thread(this.CheckTriggers);
            this.intervalThread.Name = "CheckTriggers";
            this.intervalThread.Start();
        }

        /// <summary>
        /// Stops the Scheduler.
        /// </summary>
        public void Stop()
        {
            Log.Debug("Stopping Scheduler");

            // Setting the event first wakes both loops from their one-minute waits so the joins
            // return promptly.
            this.shutdownEvent.Set();

            if (this.intervalThread != null)
            {
                this.intervalThread.Join();
            }

            if (this.checkLockThread != null)
            {
                this.checkLockThread.Join();
            }

            Log.Debug("Stopped Scheduler");
        }

        /// <summary>
        /// Checks the lock for changes.
        /// </summary>
        private void CheckLock()
        {
            while (true)
            {
                // Retries once a minute until the other copy releases the lock or shutdown is
                // requested.
                this.shutdownEvent.Wait(60000);

                if (this.shutdownEvent.IsSet)
                {
                    Log.Debug("CheckLock finished");
                    break;
                }

                string lockfile = Path.ChangeExtension(this.settings.ClientsFile, ".lck");

                Log.DebugFormat("Checking lock '{0}'", lockfile);

                bool acquired;
                using (var locking = new LockFile(lockfile))
                {
                    acquired = locking.Success;
                }

                if (acquired)
                {
                    Log.Debug("...re-check lock success!  Starting scheduler");
                    // Start launches a new CheckTriggers thread, which takes the lock again
                    // itself; this lock has already been released as the using block ended.
                    this.Start();
                    Log.Debug("CheckLock finished");
                    break;
                }
            }
        }

        /// <summary>
        /// Performs the logic behind the check for the time interval.  This method allows for the Scheduler to Sync on an Interval basis
        /// </summary>
        private void CheckTriggers()
        {
            string lockfile = Path.ChangeExtension(this.settings.ClientsFile, ".lck");

            Log.DebugFormat("Trying to lock '{0}'", lockfile);

            // The lock is held for the whole life of the trigger loop, which keeps a second copy
            // from syncing at the same time.
            using (var locking = new LockFile(lockfile))
            {
                if (!locking.Success)
                {
                    Log.Debug("...Failed, in use.  Starting Checklock");
                    this.checkLockThread = new Thread(this.CheckLock);
                    this.checkLockThread.Name = "CheckLock";
                    this.checkLockThread.Start();
                    Log.Debug("CheckTriggers finished");
                    return;
                }

                // Both syncs run once straight away, so lastTriggered and lastTriggeredELS have
                // values before the loop reads .Value.
                if (!this.lastTriggered.HasValue)
                {
                    Log.Debug("First check, trigger");
                    this.RunSync();
                    this.RunSyncELS();
                }

                while (true)
                {
                    // Wait 1 minutes
                    this.shutdownEvent.Wait(60000);

                    if (this.shutdownEvent.IsSet)
                    {
                        Log.Debug("CheckTriggers finished");
                        break;
                    }

                    Log.DebugFormat("Checking Schedule (Last triggered {0})", this.lastTriggered);

                    // Interval is in minutes, e.g. 30 means a sync at least 30 minutes after the
                    // previous start, checked once a minute.
                    if (DateTime.Now > this.lastTriggered.Value.AddMinutes(this.settings.Interval))
                    {
                        this.RunSync();
                    }

                    if (DateTime.Now > this.lastTriggeredELS.Value.AddMinutes(1))
                    {
                        this.RunSyncELS();
                    }
                }
            }
        }

        /// <summary>
        /// Invokes the syncable object to perform it's operation
        /// </summary>
        private void RunSync()
        {
            // The time is recorded before syncing, so a failed or slow sync still counts and the
            // next one waits a full interval.
            this.lastTriggered = DateTime.Now;
            Log.Debug("...Success");

            try
            {
                if (string.IsNullOrWhiteSpace(this.settings.OAuth.AccessToken))
                {
                    // Reloads settings when no access token is present, so a token saved after
                    // setup is picked up without a restart.
                    this.settings.Load();
                }

                this.syncable.Sync();
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed so one failed sync does not end the trigger
                // thread.
                Log.Error("Error syncing", e);
            }
        }

        /// <summary>
        /// Invokes the syncable object to perform it's ELS operation
        /// </summary>
        private void RunSyncELS()
        {
            this.lastTriggeredELS = DateTime.Now;
            Log.Debug("...Success");

            try
            {
                if (string.IsNullOrWhiteSpace(this.settings.OAuth.AccessToken))
                {
                    this.settings.Load();
                }

                this.syncable.SyncELS();
            }
            catch (Exception e)
            {
                Log.Error("Error syncing", e);
            }
        }
    }
}
