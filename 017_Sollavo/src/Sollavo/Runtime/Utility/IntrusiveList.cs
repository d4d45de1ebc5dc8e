using System.Collections;
using System.Collections.Generic;

namespace Sollavo.Runtime.Utility
{
    /// <summary>
    /// A doubly linked-list.
    /// </summary>
    public class IntrusiveList<T> : IEnumerable<T> where T : class, IIntrusiveListNode<T>
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public IntrusiveList()
        {
            _firstNode = null;
            _lastNode = null;
        }

        /// <summary>
        /// Gets the first node, returns null when the list is empty.
        /// </summary>
        /// <returns>The first node, returns null when the list is empty.</returns>
        public T FirstNode => _firstNode;

        /// <summary>
        /// Gets the last node, returns null when the list is empty.
        /// </summary>
        /// <returns>The last node, returns null when the list is empty.</returns>
        public T LastNode => _lastNode;

        /// <summary>
        /// Gets true when the list is empty.
        /// </summary>
        /// <returns>true when the list is empty, false when it is not.</returns>
        public bool IsEmpty => _firstNode == null;

        /// <summary>
        /// Gets true when the list is not empty.
        /// </summary>
        /// <returns>true when the list is not empty, false when it is.</returns>
        public bool NotEmpty => _firstNode != null;

        /// <summary>
        /// Insert a new node immediately before an existing one.
        /// </summary>
        /// <param name="existing">The node to insert before.</param>
        /// <param name="newNode">The new node to insert.</param>
        public void InsertBefore( T existing, T newNode )
        {
            // A node with no previous link is taken as the head, so it is pushed to the front. The
            // existing node must already be in this list, or the head and tail fields go out of
            // step.
            if (existing.PrevNode == null)
            {
                PushFront( newNode );
                return;
            }

            // newNode is linked to both neighbours before they are changed, because the old
            // previous node is reached through existing.PrevNode, which is overwritten last.
            newNode.PrevNode = existing.PrevNode;
            newNode.NextNode = existing;
            existing.PrevNode.NextNode = newNode;
            existing.PrevNode = newNode;
        }

        /// <summary>
        /// Insert a new node immediately after an existing one.
        /// </summary>
        /// <param name="existing">The node to insert after.</param>
        /// <param name="newNode">The new node to insert.</param>
        public void InsertAfter( T existing, T newNode )
        {
            // A node with no next link is taken as the tail, so the new node is appended to keep
            // the tail field correct.
            if (existing.NextNode == null)
            {
                PushBack( newNode );
                return;
            }

            // The next neighbour is read through existing.NextNode, so that link is replaced last.
            newNode.NextNode = existing.NextNode;
            newNode.PrevNode = existing;
            existing.NextNode.PrevNode = newNode;
            existing.NextNode = newNode;
        }

        /// <summary>
        /// Add a new node to the front of the list.
        /// </summary>
        /// <param name="node">The new node to add.</param>
        public void PushFront( T node )
        {
            // On an empty list the node becomes both head and tail, and any stale links it held
            // are cleared.
            if (_firstNode == null)
            {
                _firstNode = node;
                _lastNode = node;
                node.NextNode = null;
                node.PrevNode = null;
                return;
            }

            // Any links the node held before are overwritten, so a node still in another list
            // would leave that list corrupt.
            node.NextNode = _firstNode;
            node.PrevNode = null;
            _firstNode.PrevNode = node;
            _firstNode = node;
        }

        /// <summary>
        /// Remove and return the first node from the list.
        /// </summary>
        /// <returns>The first node in the list, returns null when the list is empty.</returns>
        public T PopFront()
        {
            // Returns null on an empty list rather than throwing.
            T nodeToReturn = _firstNode;

            if (nodeToReturn != null)
            {
                Remove( nodeToReturn );
            }

            return nodeToReturn;
        }

        /// <summary>
        /// Remove and return the last node from the list.
        /// </summary>
        /// <returns>The last node in the list, returns null when the list is empty.</returns>
        public T PopBack()
        {
            T nodeToReturn = _lastNode;

            if (nodeToReturn != null)
            {
                Remove( nodeToReturn );
            }

            return nodeToReturn;
        }

        /// <summary>
        /// Add a new node to the end of the list.
        /// </summary>
        /// <param name="node">The new node to add.</param>
        public void PushBack( T node )
        {
            if (_firstNode == null)
            {
                _firstNode = node;
                _lastNode = node;
                node.NextNode = null;
                node.PrevNode = null;
                return;
            }

            node.NextNode = null;
            node.PrevNode = _lastNode;
            _lastNode.NextNode = node;
            _lastNode = node;
        }

        /// <summary>
        /// Removes a node from the list.
        /// </summary>
        /// <param name="node">The node to remove.</param>
        public void Remove( T node )
        {
            // Head and tail are matched by reference, and a node that is not in this list but in
            // neither end slot is unlinked from its neighbours only. Removing a node twice is not
            // guarded.
            T prev, next;
            if (node == _firstNode)
            {
                // A node that is both head and tail is the only node, so the list becomes empty.
                if (node == _lastNode)
                {
                    _firstNode = null;
                    _lastNode = null;
                }
                else
                {
                    _firstNode = node.NextNode;
                    _firstNode.PrevNode = null;
                }
            }
            else if (node == _lastNode)
            {
                _lastNode = node.PrevNode;
                _lastNode.NextNode = null;
            }
            else
            {
                prev = node.PrevNode;
                next = node.NextNode;
                prev.NextNode = next;
                next.PrevNode = prev;
            }

            // Links are cleared so the removed node can be inserted again and does not keep its
            // old neighbours alive.
            node.PrevNode = null;
            node.NextNode = null;
        }

        /// <summary>
        /// Returns an enumerator for the items in this IntrusiveList
        /// </summary>
        /// <returns>An enumerator for the items in this IntrusiveList</returns>
        public IEnumerator<T> GetEnumerator()
        {
            return new IntrusiveListForwardEnumerator<T>( this );
        }

        /// <summary>
        /// Returns an enumerator for the items in this IntrusiveList
        /// </summary>
        /// <returns>An enumerator for the items in this IntrusiveList</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new IntrusiveListForwardEnumerator<T>( this );
        }

        private T _firstNode;
        private T _lastNode;
    }

    /// <summary>
    /// An iterator provider class for the IntrusiveList class.
    /// </summary>
    public class IntrusiveListForwardEnumerator<T> : IEnumerator<T> where T : class, IIntrusiveListNode<T>
    {
        /// <summary>
        /// Creates an enumerator for an IntrusiveList.
        /// </summary>
        /// <param name="list">The list to operate on.</param>
        public IntrusiveListForwardEnumerator( IntrusiveList<T> list )
        {
            _list = list;
            _currentNode = null;
        }

        /// <summary>
        /// Gets the current node being iterated.
        /// </summary>
        public T Current => _currentNode;

        /// <summary>
        /// Disposes this enumerator.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Gets the current node being iterated.
        /// </summary>
        object IEnumerator.Current => _currentNode;

        /// <summary>
        /// Moves the enumerator to the next node.
        /// </summary>
        /// <returns>False when there are no more nodes to iterate, true otherwise.</returns>
        public bool MoveNext()
        {
            // A null current node means "not started", so after the last node MoveNext restarts
            // nothing only because NextNode is null there too; Reset sends the next MoveNext back
            // to the head.
            if (_currentNode == null)
            {
                _currentNode = _list.FirstNode;
            }
            else
            {
                // The next link is read from the current node, so removing the current node during
                // enumeration clears its link and ends the walk.
                _currentNode = _currentNode.NextNode;
            }

            return _currentNode != null;
        }

        /// <summary>
        /// Resets the iterator.
        /// </summary>
        public void Reset()
        {
            _currentNode = null;
        }

        private readonly IntrusiveList<T> _list;
        private T _currentNode;
    }
}
