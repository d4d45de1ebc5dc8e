using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Sollavo.Runtime.Utility;

namespace Sollavo.Runtime.Presentation.Layout
{
    // ReSharper disable once TypeParameterCanBeVariant
    public abstract class Wrinkle<TItem, TKey>
        : IWrinkle<TItem, TKey>
    {
        #region IEnumerable

        /// <summary>
        /// Yields items in list order, which follows the key order the update cycles were fed with.
        /// </summary>
        public IEnumerator<TItem> GetEnumerator()
        {
            return _list.Select(i => i.Item).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region Protected

        /// <summary>
        /// Called only when no existing node matches the key, so every key seen in an update yields
        /// exactly one item.
        /// </summary>
        protected abstract TItem CreateItem(TKey key);

        /// <returns>-1 if item precedes key, +1 if it comes after, 0 if exact match</returns>
        protected abstract int CompareKey(TItem item, TKey key);
        /// <returns>-1 if key1 precedes key2, +1 if it comes after, 0 if they're equal</returns>
        protected abstract int CompareKey(TKey key1, TKey key2);
        #endregion

        #region Methods

        /// <summary>
        /// Begins a full regeneration: the cursor returns to the head so existing nodes are matched
        /// from the start, and the next key checked becomes the first ordering reference.
        /// </summary>
        public void StartUpdate()
        {
            _next = _list.FirstNode;
            _started = true;
            _updating = true;
        }

        /// <summary>
        /// Compiled out of non-DEBUG builds, so it does not guard release builds; the comparison
        /// result is computed and discarded.
        /// </summary>
        [Conditional("DEBUG")]
        void CheckKey(TKey key)
        {
            if (!_updating)
                throw new InvalidOperationException("Called GetOrCreateItem outside of update cycle");

            if (_started)
            {
                _lastKey = key;
                _started = false;
            }
            else
            {
                CompareKey(_lastKey, key);
                _lastKey = key;
            }
        }

        /// <summary>
        /// Reuses a node discarded by GetOrCreateItem when one is available, to cut allocations
        /// during repeated regeneration.
        /// </summary>
        WrinkleNode<TItem> CreateNode(TItem item)
        {
            WrinkleNode<TItem> node = _spareNodes.PopFront() ?? new WrinkleNode<TItem>();
            node.Item = item;

            return node;
        }

        // this is optimised for the case where we're regenerating the whole livelist,
        // but where we rarely add or remove nodes; so not optimal for moderate changes
        // (which might happen when we receive more transactions from another node)

        // General idea: find new position for head node; then iterate along old nodes 
        // and new list in parallel, updating node content when keys match; adding nodes
        // in order when we have no more old ones; and removing old nodes when we have
        // no more new ones; then cut list at last node, as old ones aren't needed any
        // more

        public TItem FindItem(TKey key)
        {
            // Only valid between cycles, because during an update _next is the merge cursor and
            // moving it would skip nodes.
            if (_updating)
                throw new InvalidOperationException("Called FindItem within full update cycle");

            if (_next == null)
                return default(TItem);

            // Search starts at the cursor and walks in one direction only, so repeated lookups
            // with ascending keys are cheap.
            int cmp = CompareKey(_next.Item, key);

            // compare order: with reference to next node
            // +1: prev, or not found
            //  0: ref node, or next
            // -1: iterate
            while (true)
            {
                if (cmp == 0)
                {
                    // iff next node is what we want, just move the head along; past the
                    // tail it stays on the last node, so earlier keys can still be found
                    TItem item = _next.Item;
                    _next = _next.NextNode ?? _next;
                    return item;
                }

                if (cmp > 0)
                {
                    // compare the previous node with the key:
                    // if order is 'subsequent', we've found the preceding node
                    // if we don't find the key there, then it's lost
                    WrinkleNode<TItem> prev = _next.PrevNode;
                    // Reached the head without a match, so the key precedes every item.
                    if (prev == null)
                        return default(TItem);

                    cmp = CompareKey(prev.Item, key);
                    // The previous node sorts before the key, so the key falls between two nodes
                    // and is absent.
                    if (cmp < 0)
                        return default(TItem);

                    _next = prev;
                    continue;
                }

                // compare the subsequent item with the key
                // if order is 'prior', it's not here, so return nothing
                WrinkleNode<TItem> next = _next.NextNode;
                // Ran off the tail; the key sorts after every item.
                if (next == null)
                    return default(TItem);

                cmp = CompareKey(next.Item, key);
                // The key falls between two adjacent nodes, so it is absent; the cursor is left
                // unchanged.
                if (cmp > 0)
                    return default(TItem);

                _next = next;
            }
        }

        /// <summary>
        /// Keys must arrive in ascending order within one cycle; the cursor only moves forward, so
        /// an out-of-order key creates a duplicate rather than finding its node.
        /// </summary>
        public TItem GetOrCreateItem(TKey key)
        {
            int cmp = 0;

            // Old nodes ordered before the key were not requested this cycle, so they are dropped
            // into the spare pool.
            while (_next != null && (cmp = CompareKey(_next.Item, key)) < 0)
            {
                // discard node: we're overlapping another update cycle
                WrinkleNode<TItem> next = _next.NextNode;
                _list.Remove(_next);
                _spareNodes.PushBack(_next);
                _next = next;
            }
            if (_next == null)
            {
                // create new node at end of list
                WrinkleNode<TItem> node = CreateNode(CreateItem(key));
                // No old nodes remain, so new items are appended.
                _list.PushBack(node);
                return node.Item;
            }
            if (cmp == 0)
            {
                // move head pointer along
                TItem item = _next.Item;
                _next = _next.NextNode;
                return item;
            }
            // create new node at head pointer; leave head pointer unchanged
            WrinkleNode<TItem> newNode = CreateNode(CreateItem(key));
            // The key sorts before the cursor node, so the new item is inserted ahead of it and
            // the cursor still points at the next candidate for a match.
            _list.InsertBefore(_next, newNode);
            return newNode.Item;
        }

        public void FinishUpdate()
        {
            // The flag is cleared before trimming so FindItem works again once this returns.
            if (_updating)
                _updating = false;
            else
                throw new InvalidOperationException("Called FinishUpdate outside of update cycle");


            // iterate another cycle, removing all remaining subsequent nodes
            if (_next != null)
            {
                // Everything from the cursor onward was not requested this cycle; removing the
                // tail first and the cursor last leaves the list ending at the last reused or
                // created node.
                while (_next.NextNode != null)
                    _list.Remove(_next.NextNode);

                _list.Remove(_next);
            }

            _next = _list.FirstNode;
        }

        public bool IsEmpty
        {
            get { return _list.IsEmpty; }
        }

        public bool NotEmpty
        {
            get { return _list.NotEmpty; }
        }

        #endregion

        #region Private

        private TKey _lastKey;
        private bool _started;
        private bool _updating;
        private readonly IntrusiveList<WrinkleNode<TItem>> _list = new IntrusiveList<WrinkleNode<TItem>>();
        private readonly IntrusiveList<WrinkleNode<TItem>> _spareNodes = new IntrusiveList<WrinkleNode<TItem>>();
        private WrinkleNode<TItem> _next;

        #endregion
    }

    public class WrinkleNode<TItem> : IIntrusiveListNode<WrinkleNode<TItem>>, IIntrusiveSinglyLinkedListNode<WrinkleNode<TItem>>
    {
        #region Public

        public TItem Item { get; set; }

        #endregion

        #region IIntrusiveListNode

        public WrinkleNode<TItem> NextNode { get; set; }
        public WrinkleNode<TItem> PrevNode { get; set; }

        #endregion
    }
}
