/*
 * Keeps a tree of command views. The tree is keyed in Presentation by a top-level bucket name, and
 * each view is addressed by a delimiter-separated path such as Tools.File.Open. Binding a
 * presentation splits the path, creates the top-level list if needed, and walks down by view Name,
 * creating any missing intermediate views. It then inserts the view, sorts by Priority and
 * snapshots it into a name-keyed defaults table. Reset and ResetAllPresentation later copy those
 * snapshots back onto live views, while Purge and GetTotalCount walk the tree with a PurgeOption
 * filter. Input gestures and flat command lists are kept per bucket in InputBindings and Commands,
 * apart from the tree.
 */
namespace Sollavo.Core.Windows
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;
    using Sollavo.Core.Collections;

    /// <summary>
    /// All state lives in this instance's own dictionaries, so two managers share no views,
    /// bindings or defaults.
    /// </summary>
    public class SollavoCommandManager
    {
        
        #region Private Fields - member variables of this class

        // List of defaults commands 
        private IDictionary<string, DefaultItem<IList<SollavoCommandView>, SollavoCommandView>> _defaults = new Dictionary<string, DefaultItem<IList<SollavoCommandView>, SollavoCommandView>>();

        #endregion

        #region Constructors - ctors of this class

        /// <summary>
        /// Starts with "." as the delimiter, empty dictionaries and no resource resolver, so views
        /// are built from their presentation values alone until ResourceResolver is set.
        /// </summary>
        public SollavoCommandManager()
        {
            BucketDelimiter = ".";

            Presentation = new Dictionary<string, IEnumerable<SollavoCommandView>>();
            InputBindings = new Dictionary<string, IEnumerable<InputBinding>>();
            PresentationOfPresentationType = new Dictionary<CommandPresentationType, PresentationTypeScope>();
            Commands = new Dictionary<string, SollavoCommandViewCollection>();
        }
        #endregion

        #region Events

        // Allows individual prresentation to receive updates
        public event RoutedEventHandler PresentationBindingsUpdated;
        /// <summary>
        /// Events are raised with a null sender, and the value travels in ValueRoutedEventArgs.
        /// This one is raised from AddCommandView, so both BindPresentation overloads fire it, and
        /// so does every intermediate view created while walking a path.
        /// </summary>
        private void OnPresentationBindingsUpdated(SollavoCommandView presentationBinding)
        {
            if (PresentationBindingsUpdated != null)
                PresentationBindingsUpdated(null, new ValueRoutedEventArgs<SollavoCommandView>(presentationBinding));
        }

        // Allow presentation to have items removed
        public event RoutedEventHandler PresentationBindingsRemoved;
        /// <summary>
        /// Raised only by DeleteBinding; the UnBindPresentation overloads remove views without
        /// firing it.
        /// </summary>
        private void OnPresentationBindingsRemoved(SollavoCommandView presentationBinding)
        {
            if (PresentationBindingsRemoved != null)
                PresentationBindingsRemoved(null, new ValueRoutedEventArgs<SollavoCommandView>(presentationBinding));
        }

        // Allow input bindings to be updated
        public event RoutedEventHandler InputBindingsUpdated;
        /// <summary>
        /// Raised once per BindInput call with the new binding, before BucketInputBindingsUpdated.
        /// </summary>
        private void OnInputBindingsUpdated(InputBinding inputBinding)
        {
            if (this.InputBindingsUpdated != null)
                this.InputBindingsUpdated(null, new ValueRoutedEventArgs<InputBinding>(inputBinding));
        }

        // Indicates when a bucket has updated resources
        public event RoutedEventHandler BucketInputBindingsUpdated;
        /// <summary>
        /// Raised after InputBindingsUpdated with the bucket name, so a listener can reload that
        /// bucket's whole list.
        /// </summary>
        private void OnBucketInputBindingsUpdated(string bucket)
        {
            if (this.BucketInputBindingsUpdated != null)
                this.BucketInputBindingsUpdated(null, new ValueRoutedEventArgs<string>(bucket));
        }

        #endregion

        #region Properties - properties for this class

        // Buckets are structured so they are hieratical, they look for instance like Tools.File.Open
        public string BucketDelimiter { get; set; }

        /// <summary>
        /// Optional. When set, ResolveCommandView calls Fill on every newly built view after the
        /// presentation values are copied, so its values win.
        /// </summary>
        public ICommandResourceResolver ResourceResolver { get; set; }

        // Can be shared between context menu, ribbons, main menu
        public IDictionary<string, IEnumerable<SollavoCommandView>> Presentation { get; private set; }
        /// <summary>
        /// Keys are whole bucket strings, never split; each maps to a list that BindInput appends
        /// to.
        /// </summary>
        public IDictionary<string, IEnumerable<InputBinding>> InputBindings { get; private set; }

        /// <summary>
        /// Holds one scope per presentation type, created on demand by
        /// EnsurePresentationOfPresentationTypeExists.
        /// </summary>
        public IDictionary<CommandPresentationType, PresentationTypeScope> PresentationOfPresentationType { get; private set; }

        /// <summary>
        /// Filled by BindCommand and kept apart from the Presentation tree, so views here are not
        /// sorted, snapshotted as defaults or announced by events.
        /// </summary>
        public IDictionary<string, SollavoCommandViewCollection> Commands { get; private set; }

        /// <summary>
        /// Counts every view at every depth with no filter. For example, one top-level list of two
        /// views, one of which has three children, gives 2 + 3 = 5.
        /// </summary>
        public int TotalPresentationCount
        {
            get
            {
                return this.GetTotalCount(this.Presentation, PurgeOption.None);
            }
        }

        #endregion

        #region Public Methods - public methods of this class

        /// <summary>
        /// Throws only when both the command and the bucket are missing. The top-level list is
        /// created first so the walk in GetParentItemsList has a root. For "Tools" the view goes
        /// straight into that list; for "Tools.File" it goes into the Items of the File view under
        /// Tools, and File is created if absent.
        /// </summary>
        public SollavoCommandView BindPresentation(string bucket, SollavoCommand command, ICommandPresentation presentation)
        {
            if (command == null && string.IsNullOrEmpty(bucket))
            {
                throw new ArgumentNullException("Command and bucket parameters can not be null");
            }

            string[] buckets = GetBuckets(bucket); 
            
            CreateBucket(buckets);

            return AddCommandView(GetParentItemsList(buckets), this.ResolveCommandView(bucket, command, presentation));
        }

        /// <summary>
        /// Binds an already defined command view.
        /// </summary>
        public SollavoCommandView BindPresentation(string bucket, SollavoCommandView commandView)
        {
            // Unlike the other overload, this one does not create the top-level list, so the
            // path's first segment must already be in Presentation. The view is inserted as given,
            // bypassing ResolveCommandView and the resource resolver.
            return AddCommandView(GetParentItemsList(bucket), commandView);
        }

        /// <summary>
        /// Split with a char array splits on each character of the delimiter, so a delimiter such
        /// as "::" splits on every single ':'. With ".", "Tools.File.Open" gives [Tools, File,
        /// Open].
        /// </summary>
        private string[] GetBuckets(string bucket)
        {
            return bucket.Split(this.BucketDelimiter.ToCharArray());
        }

        private IList<SollavoCommandView> GetParentItemsList(string bucket)
        {
            //1. Get Buckets
            string[] buckets = GetBuckets(bucket);

            //2. Get Parent List
            return this.GetParentItemsList(buckets);
        }

        /// <summary>
        /// Starts from the top-level list for buckets[0]. For each later segment it descends into
        /// the Items of the first view with that Name, creating the view when missing. For [Tools,
        /// File, Open] it returns the Items of Open under File under Tools. If the first segment
        /// has no list, the loop never runs and null is returned.
        /// </summary>
        private IList<SollavoCommandView> GetParentItemsList(string[] buckets)
        {
            IEnumerable<SollavoCommandView> list;
            this.Presentation.TryGetValue(buckets[0], out list);
            SollavoCommandView commandView = null;

            for (int i = 1; list != null && i < buckets.Length; i++)
            {
                commandView = list.FirstOrDefault(c => c.Name == buckets[i]);

                if (commandView == null)
                {
                    // Creating intermediate views here lets deep paths be bound before their
                    // parents exist; it needs the current list to cast to IList.
                    commandView = EnsurePresentationExists(buckets, buckets[i], list as IList<SollavoCommandView>);
                }

                // Items is created lazily by each view, so descending never reaches a null list.
                list = commandView.Items;
            }
            return list as IList<SollavoCommandView>;
        }

        /// <summary>
        /// Ensures the presentation exists at the required bucket position.
        /// </summary>
        /// <param name="buckets">The buckets.</param>
        /// <param name="name">The name.</param>
        /// <param name="list">The list the presentation is added to.</param>
        /// <returns></returns>
        private SollavoCommandView EnsurePresentationExists(string[] buckets, string name, IList<SollavoCommandView> list)
        {
            // The placeholder records the whole joined path as its Bucket, e.g. Tools.File.Open
            // even for an intermediate File view, not just the path down to its own level.
            string bucketScope = NormalizeToBucketsString(buckets);

            // Presentation for the intermediary levels only - the user MUST create a presenation for the last bucket e.g. File click is not valid as it must be File.
            SollavoCommandPresentation presentation = new SollavoCommandPresentation(name);
            // The placeholder has no other text, so its segment name doubles as its caption.
            presentation.Caption = name;
            // Its Priority of -1 makes AddCommandView place it by insertion order. As an ordinary
            // view it is also snapshotted into defaults and announced.
            return AddCommandView(list, ResolveCommandView(bucketScope, null, presentation));
        }

        /// <summary>
        /// Rejoins the segments with BucketDelimiter and no trailing delimiter: [Tools, File] with
        /// "." gives "Tools.File".
        /// </summary>
        private string NormalizeToBucketsString(string[] buckets)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < buckets.Length; i++)
            {
                sb.Append(buckets[i]);
                if(i < buckets.Length -1)
                {
                    sb.Append(this.BucketDelimiter);
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// Only the first segment gets a list here; deeper levels are created lazily by
        /// GetParentItemsList.
        /// </summary>
        private void CreateBucket(string[] buckets)
        {
            if (!this.Presentation.ContainsKey(buckets[0]))
            {
                this.Presentation[buckets[0]] = this.CreateBucketList();
            }
        }

        #region Factory Create Methods

        /// <summary>
        /// The concrete type matters, because Sort only reorders lists that are
        /// SortableObservableCollection.
        /// </summary>
        private IEnumerable<SollavoCommandView> CreateBucketList()
        {
            return new SortableObservableCollection<SollavoCommandView>();
        }

        /// <summary>
        /// BindInput later casts the stored value back to IList&lt;InputBinding&gt;, which this
        /// returned collection satisfies.
        /// </summary>
        private IList<InputBinding> CreateInputBindingList()
        {
            return new SortableObservableCollection<InputBinding>();
        }


        private SollavoCommandViewCollection CreateCommandList()
        {
            return new SollavoCommandViewCollection();
        }
        #endregion

        /// <summary>
        /// Copies the presentation's name, caption, priority, separator flag, icon, tooltip and
        /// show flags. Checkable, Checked and Visible keep the view's own defaults, so Visible is
        /// true. The bucket is stored as passed, unsplit.
        /// </summary>
        private SollavoCommandView ResolveCommandView(string bucket, SollavoCommand command, ICommandPresentation presentation)
        {
            string[] buckets = GetBuckets(bucket); 
            SollavoCommandView item = new SollavoCommandView
                                {
                                    Name = presentation.Name, 
                                    Command = command,
                                    Caption = presentation.Caption,
                                    Priority = presentation.Priority,
                                    IsSeparator = presentation.IsSeparator, 
                                    Icon = presentation.Icon, 
                                    Bucket = bucket, 
                                    ShowCaption = presentation.ShowCaption, 
                                    ShowIcon = presentation.ShowIcon,
                                    ToolTip = presentation.ToolTip
                                };
             
            // Resolve any resources if a resource resolver is active
            if (this.ResourceResolver != null)
            {
                // Fill runs after the copy, so resolved resources override the presentation's
                // values.
                this.ResourceResolver.Fill(item);
            }

            return item;
        }

        // Sorting
        private SollavoCommandView AddCommandView(IList<SollavoCommandView> list, SollavoCommandView cmdView)
        {
            // The view is added before Count is read, so Count already includes it.
            list.Add(cmdView);

            // A negative Priority means unset, and it becomes the index the view was appended at.
            // For example, a list of 3 views gives the new view 4 - 1 = 3, so it sorts after
            // existing views with lower priorities.
            if (cmdView.Priority < 0)
            {
                cmdView.Priority = list.Count - 1; // count returns a count (non zero based)
            }
            Sort(list);
            // The snapshot is taken after Priority is assigned, so a later Reset restores the
            // assigned value rather than -1.
            AddToDefaults(list, cmdView);
            OnPresentationBindingsUpdated(cmdView);

            return cmdView;
        }


        /// <summary>
        /// Unbind a command view from a bucket
        /// </summary>
        /// <param name="cmdView">The command view.</param>
        /// <param name="bucket">The bucket.</param>
        public void UnBindPresentation(SollavoCommandView cmdView, string bucket)
        {
            if (cmdView == null || string.IsNullOrEmpty(bucket))
            {
                throw new ArgumentNullException("The command view and/or bucket it is in is not specified.");
            }

            // Removes the view only from the list the path resolves to. Its defaults entry stays,
            // no event is raised, and a view not in that list is ignored.
            RemoveCommandView(GetParentItemsList(bucket), cmdView);
        }

        private void RemoveCommandView(IList<SollavoCommandView> list, SollavoCommandView cmdView)
        {
            if (list.Contains(cmdView))
            {
                list.Remove(cmdView);
            }
        }

        /// <summary>
        /// Unbind a command from a bucket
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="bucket">The bucket.</param>
        public void UnBindPresentation(SollavoCommand command, string bucket)
        {
            if (command == null || string.IsNullOrEmpty(bucket))
            {
                throw new ArgumentNullException("The command and/or bucket it is in is not specified.");
            }

            RemoveCommandView(GetParentItemsList(bucket), command);
        }

        private void RemoveCommandView(IList<SollavoCommandView> list, SollavoCommand command)
        {
            // Only the first view whose Command equals the given command is removed; other views
            // bound to it stay.
            SollavoCommandView cv = list.FirstOrDefault(cv1 => (cv1.Command == command));

            if (cv != null)
            {
                list.Remove(cv);
            }
        }


        /// <summary>
        /// Each call wraps the command and gesture in a new WPF InputBinding and appends it, with
        /// no check for duplicates in the bucket.
        /// </summary>
        public void BindInput(string bucket, SollavoCommand command, InputGesture gesture)
        {
            if (string.IsNullOrEmpty(bucket))
            {
                throw new ArgumentNullException("The bucket parameter can not be null or an empty string.");
            }
            IList<InputBinding> list = null;

            if (!this.InputBindings.ContainsKey(bucket))
            {
                list = this.CreateInputBindingList();
                this.InputBindings[bucket] = list;
            }
            else
            {
                list = this.InputBindings[bucket] as IList<InputBinding>;
            }

            InputBinding inputBinding = new InputBinding(command, gesture);

            list.Add(inputBinding);
            OnInputBindingsUpdated(inputBinding);
            OnBucketInputBindingsUpdated(bucket);
        }

        /// <summary>
        /// Unlike BindPresentation, the scope is used as a key as is, not split, so "Tools.File"
        /// becomes its own top-level entry. Returns the existing list or a new empty one.
        /// </summary>
        public IEnumerable<SollavoCommandView> EnsurePresentationExists(string scope)
        {
            if (string.IsNullOrEmpty(scope))
            {
                throw new ArgumentNullException("Presentation scope can not be empty or null.");
            }

            if (!this.Presentation.ContainsKey(scope))
            {
                this.Presentation[scope] = this.CreateBucketList();
            }

            return this.Presentation[scope];
        }

        /// <summary>
        /// A missing key and a stored null value both lead to a new scope being stored.
        /// </summary>
        public PresentationTypeScope EnsurePresentationOfPresentationTypeExists(CommandPresentationType type)
        {
            PresentationTypeScope scope;
            this.PresentationOfPresentationType.TryGetValue(type, out scope);
            if (scope == null)
            {
                this.PresentationOfPresentationType[type] = new PresentationTypeScope(type);
            }
            return this.PresentationOfPresentationType[type];
        }

        /// <summary>
        /// Only the first segment matters: "Tools.File" links the shared Presentation["Tools"] list
        /// to the type's scope. Nothing is linked if that list does not exist yet, and a key
        /// already in the scope is not added again.
        /// </summary>
        public void BindPresentationToType(string bucket, CommandPresentationType commandPresentaionType)
        {
            string[] buckets = bucket.Split(this.BucketDelimiter.ToCharArray());
            string top = buckets[0];

            PresentationTypeScope scope = this.EnsurePresentationOfPresentationTypeExists(commandPresentaionType);

            if (this.Presentation.ContainsKey(top) && !scope.ContainsCommandViewKey(top))
            {
                scope.AddCommandView(top, commandPresentaionType, this.Presentation[top]);
            }
        }


        /// <summary>
        /// Views go into a flat collection keyed by the whole bucket string. They still pass
        /// through ResolveCommandView, so the resource resolver applies.
        /// </summary>
        public void BindCommand(string bucket, SollavoCommand cmd, ICommandPresentation presentation)
        {
            if (string.IsNullOrEmpty(bucket))
            {
                throw new ArgumentNullException("The bucket parameter can not be null or an empty string.");
            }

            SollavoCommandViewCollection list = null;

            if (!this.Commands.ContainsKey(bucket))
            {
                list = this.CreateCommandList();
                this.Commands[bucket] = list;
            }
            else
            {
                list = this.Commands[bucket];
            }

            SollavoCommandView commandView = this.ResolveCommandView(bucket, cmd, presentation);
            list.Add(commandView);
        }

        #endregion

        #region Sorting
        /// <summary>
        /// Sorts the list the path resolves to: the children of its last view, or the top-level
        /// list for a single segment. An empty path is ignored, and the walk can create missing
        /// intermediate views.
        /// </summary>
        public void Sort(string bucket)
        {
            if (string.IsNullOrEmpty(bucket))
            {
                return;
            }
            IList<SollavoCommandView> list = GetParentItemsList(bucket);
                
            Sort(list);
        }

        /// <summary>
        /// Lists of any other type are left unsorted, as are empty lists; ordering uses each view's
        /// Priority as the key.
        /// </summary>
        private void Sort(IList<SollavoCommandView> list)
        {
            SortableObservableCollection<SollavoCommandView> observableList = list as SortableObservableCollection<SollavoCommandView>;

            if (observableList != null)
            {
                if (observableList.Count > 0)
                {
                    observableList.Sort(a => a.Priority);
                }
            }
        }

        #endregion

        #region Delete
        /// <summary>
        /// The removed event fires even when no list is found for the path or the item was not in
        /// it.
        /// </summary>
        public void DeleteBinding(string bucket, SollavoCommandView item)
        {
            if (string.IsNullOrEmpty(bucket))
            {
                return;
            }
            // Remove the item from the collection
            IList<SollavoCommandView> list = GetParentItemsList(bucket);

            if (list != null)
            {
                list.Remove(item);
            }

            // Fire the event
            OnPresentationBindingsRemoved(item);
        }
        #endregion

        #region Purge
        /// <summary>
        /// Purges each top-level list and, through recursion, every level below. None, or an empty
        /// tree, does nothing.
        /// </summary>
        public void PurgePresentation(PurgeOption option)
        {
            if (option == PurgeOption.None || this.Presentation.Count == 0)
            {
                return;
            }

            foreach (var collection in this.Presentation.Values)
            {
                Purge(collection as IList<SollavoCommandView>, option);
            }
        }

        private void Purge(IList<SollavoCommandView> list, PurgeOption option)
        {
            if (list == null || list.Count == 0 || option == PurgeOption.None)
            {
                return;
            }

            IEnumerable<SollavoCommandView> itemsToRemove = null;

            // An option not handled in the switch leaves itemsToRemove null, so only the recursion
            // runs.
            switch (option)
            {
                case PurgeOption.Defaults:
                    {
                        itemsToRemove = from c in list where c.IsDefault == true select c;
                        break;
                    }
                case PurgeOption.NonDefaults:
                    {
                        itemsToRemove = from c in list where c.IsDefault == false select c;
                        break;
                    }
                case PurgeOption.NoChildItems:
                    {
                        // NoChildItems is tested before the children are purged, so a parent whose
                        // children are all removed in this same pass stays.
                        itemsToRemove = from c in list where c.Items == null || c.Items.Count() == 0 select c;
                        break;
                    }
                case PurgeOption.NoCommands:
                    {
                        itemsToRemove = from c in list where c.Command == null select c;
                        break;
                    }
            }

            // Remove immediate items in this list 
            if (itemsToRemove != null)
            {
                // The query is lazy over the same list, so it is copied first; removing items
                // while enumerating the list itself would invalidate the enumeration.
                List<SollavoCommandView> removals = new List<SollavoCommandView>(itemsToRemove);
                foreach (var item in removals)
                {
                    list.Remove(item);
                }
            }

            // Remove items recusively
            foreach (var item in list)
            {
                // Recursion visits only the views that survived at this level.
                Purge(item.Items as IList<SollavoCommandView>, option);
            }
        } 
        #endregion

        #region Defaults and Resets
        /// <summary>
        /// Defaults are keyed only by Name, so a later view with the same name overwrites the entry
        /// with just a trace warning. The stored shallow clone keeps the view's state at binding
        /// time, and later edits to the live view do not reach it.
        /// </summary>
        private void AddToDefaults(IList<SollavoCommandView> list, SollavoCommandView cmdView)
        {
            if (cmdView == null)
            {
                return;
            }
            if (this._defaults.ContainsKey(cmdView.Name))
            {
                Trace.TraceWarning("An existing command view command exists that has the same name!");
                // Override the Default item for that name
            }

            this._defaults[cmdView.Name] = new DefaultItem<IList<SollavoCommandView>, SollavoCommandView>(list, cmdView.ShallowClone());
        }

        /// <summary>
        /// Returns a fresh clone on each call, so callers cannot change the stored default. Returns
        /// null when the view or its name has no entry.
        /// </summary>
        public SollavoCommandView GetDefault(SollavoCommandView cmdView)
        {
            if (cmdView == null || !this._defaults.ContainsKey(cmdView.Name))
            {
                return null;
            }
            DefaultItem<IList<SollavoCommandView>, SollavoCommandView> item = this._defaults[cmdView.Name];

            if(item == null)
            {
                return null;
            }
            SollavoCommandView cvItem = item.Source2;

            if (cvItem == null)
            {
                return null;
            }

            return cvItem.ShallowClone();
        }

        /// <summary>
        /// Views no longer marked default are removed first so the reset walk touches fewer items.
        /// Each remaining top-level list is then restored from its snapshots and resorted at every
        /// level.
        /// </summary>
        public void ResetAllPresentation()
        {
            this.PurgePresentation(PurgeOption.NonDefaults); // Help performance

            foreach (var collection in this.Presentation.Values)
            {
                Reset(collection as IList<SollavoCommandView>, true);
            }

        }

        /// <summary>
        /// Copies the snapshot's fields back onto the live view in place, then resets its children.
        /// A view whose name has no entry is left unchanged, and its children are not visited.
        /// </summary>
        public void Reset(SollavoCommandView item, bool sort)
        {
            if (!this._defaults.ContainsKey(item.Name))
            {
                return;
            }
            DefaultItem<IList<SollavoCommandView>, SollavoCommandView> d = this._defaults[item.Name];

            SollavoCommandView cvItem = d.Source2;
            // Copy the default record to this item
            item.ShallowCopy(cvItem);


            Reset(item.Items as IList<SollavoCommandView>, sort);
        }

        /// <summary>
        /// Sorting comes after the loop because resetting restores each view's stored Priority,
        /// which may not match the current order.
        /// </summary>
        private void Reset(IList<SollavoCommandView> list, bool sort)
        {
            if (list == null || list.Count == 0)
            {
                return;
            }

            foreach (var cv in list)
            {
                Reset(cv, sort);
            }

            if (sort)
            {
                Sort(list);
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Sums, over every top-level list, the views at all depths that match the filter.
        /// </summary>
        public int GetTotalCount(IDictionary<string, IEnumerable<SollavoCommandView>> dictionary, PurgeOption purgeOption)
        {
            int total = 0;

            foreach (var entry in dictionary.Values)
            {
                total += GetTotalCount(entry, purgeOption);
            }

            return total;
        }

        /// <summary>
        /// Counts the matching views at this level, then adds the matching views below every child,
        /// whether or not the child itself matched. For example, with NoCommands, a command-less
        /// parent whose two children include one command-less view counts 1 + 1 = 2.
        /// </summary>
        private int GetTotalCount(IEnumerable<SollavoCommandView> list, PurgeOption purgeOption)
        {
            int total = 0;

            switch (purgeOption)
            {
                case PurgeOption.Defaults:
                    {
                        total = list.Count(c => c.IsDefault == true);
                        break;
                    }
                case PurgeOption.NonDefaults:
                    {
                        total = list.Count(c => c.IsDefault == false);
                        break;
                    }
                case PurgeOption.NoChildItems:
                    {
                        total = list.Count(c => c.Items == null || c.Items.Count() == 0);
                        break;
                    }
                case PurgeOption.NoCommands:
                    {
                        total = list.Count(c => c.Command == null);
                        break;
                    }
                case PurgeOption.None:
                    {
                        total = list.Count();
                        break;
                    }
            }

            foreach (var child in list)
            {
                total += GetTotalCount(child.Items, purgeOption);
            }

            return total;
        }

        /// <summary>
        /// Gives the same total as the None filter: each view counts once, plus all its
        /// descendants.
        /// </summary>
        private int GetTotalCount(IDictionary<string, IEnumerable<SollavoCommandView>> dictionary)
        {
            int total = 0;

            foreach (var entry in dictionary.Values)
            {
                total += GetTotalCount(entry);
            }

            return total;
        }

        private int GetTotalCount(IEnumerable<SollavoCommandView> list)
        {
            int total = 0;

            foreach (var child in list)
            {
                total++;
                total += GetTotalCount(child.Items);
            }

            return total;
        }

        #endregion
    }


}
