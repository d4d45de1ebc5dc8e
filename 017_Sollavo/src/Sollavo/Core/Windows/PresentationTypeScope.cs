/*
 * Keeps two lists for one presentation type, each entry pairing a scope string with either a
 * command view list or an ItemsControl. Each list is created on first access as a
 * SortableObservableCollection. The add methods append a new pair and then raise a matching event.
 * Neither list checks for duplicates, so the same scope can be added more than once. The events
 * start with empty handlers, so raising them needs no null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Sollavo.Core.Collections;

namespace Sollavo.Core.Windows
{
    public class PresentationTypeScope
    {

        private IEnumerable<DefaultItem<string, IEnumerable<SollavoCommandView>>> _scopeCommandViews =null;
       
        private IEnumerable<DefaultItem<string, ItemsControl>> _scopeUIElements = null;
        public PresentationTypeScope(CommandPresentationType type)
        {
            PresentationType = type;
        }

        public CommandPresentationType PresentationType { get; private set; }

        public IEnumerable<DefaultItem<string, IEnumerable<SollavoCommandView>>> ScopeCommandViews
        {
            get {
                if (ReferenceEquals(_scopeCommandViews, null))
                {
                    _scopeCommandViews = new SortableObservableCollection<DefaultItem<string, IEnumerable<SollavoCommandView>>>();
                }
                return _scopeCommandViews;
            }
        }

        public bool ContainsCommandViewKey(string scope)
        {
            // String == compares values ordinally, and the whole list is scanned. A null scope
            // matches entries whose scope is null.
            return ScopeCommandViews.Count(a => a.Source1 == scope) > 0;
        }

        public IEnumerable<DefaultItem<string, ItemsControl>> ScopeItemControls
        {
            get {
                if (ReferenceEquals(_scopeUIElements, null))
                {
                    _scopeUIElements = new SortableObservableCollection<DefaultItem<string, ItemsControl>>();
                }
                return _scopeUIElements;
            }
        }

        /// <summary>
        /// Carries the type passed to AddCommandView. The type is not checked against
        /// PresentationType, and the stored list entry does not keep it.
        /// </summary>
        public class CommandViewAddedEventArgs: EventArgs {
            public string Scope { get; set; }
            public IEnumerable<SollavoCommandView> SourceList { get; set; }
            public CommandPresentationType CommandType { get; set; }
        }

        /// <summary>
        /// The empty handler means the event is never null, even before anyone subscribes.
        /// </summary>
        public event EventHandler<EventArgs<CommandViewAddedEventArgs>> CommandViewAdded = (a,b) => { };

        public event EventHandler<EventArgs<DefaultItem<string, ItemsControl>>> ItemsControlAdded = (a,b) => { };

        public void AddCommandView(string scope, CommandPresentationType type, IEnumerable<SollavoCommandView> sourceList)
        {
            // The cast cannot yield null, because the getter is the only place that assigns the
            // field and it always creates this collection type.
            var cv = ScopeCommandViews as SortableObservableCollection<DefaultItem<string, IEnumerable<SollavoCommandView>>>;
            DefaultItem<string, IEnumerable<SollavoCommandView>> ds = new DefaultItem<string,IEnumerable<SollavoCommandView>>(scope, sourceList);
            cv.Add(ds);

            CommandViewAddedEventArgs evArg = new CommandViewAddedEventArgs()
            {
                Scope = scope,
                CommandType = type,
                SourceList = sourceList
            };

            CommandViewAdded(this, new EventArgs<CommandViewAddedEventArgs>(evArg));
        }

        public void AddItemControl(string scope, ItemsControl control)
        {
            // The same event args object wraps the pair that was stored, so handlers see the exact
            // entry in the list.
            var cv = ScopeItemControls as SortableObservableCollection<DefaultItem<string, ItemsControl>>;
            var  ds = new DefaultItem<string, ItemsControl>(scope, control);
            cv.Add(ds);
            ItemsControlAdded(this, new EventArgs<DefaultItem<string, ItemsControl>>(ds));
        }
    }
}
