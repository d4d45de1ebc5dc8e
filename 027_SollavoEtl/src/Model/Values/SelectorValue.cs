/*
 * Base for values drawn from a node tree. A SelectingVisitor is given NodeList and a predicate and
 * walks from the root, and derived classes call DoSelection before reading NodeList.
 */
using Sollavo.Etl.Model.Visitors;
using System;
using System.Collections.Generic;

namespace Sollavo.Etl.Model.Values
{
    public abstract class SelectorValue<TNode> : IDataValue
        where TNode : ValueNode
    {
        #region Fields

        private readonly TNode _root;
        private readonly SelectingVisitor<TNode> _selector;

        #endregion

        #region Constructors

        protected SelectorValue(TNode root, Func<TNode, bool> selectorFunc)
        {
            _root = root;
            _selector = new SelectingVisitor<TNode>(NodeList, selectorFunc);
        }

        /// <summary>
        /// Both slots are compared after ToNonInstanceSlot, and the criterion's form is computed
        /// once here, not on every node.
        /// </summary>
        protected SelectorValue(TNode root, DataSlot slotCriteria)
        {
            _root = root;
            var niCriteria = slotCriteria.ToNonInstanceSlot();
            _selector = new SelectingVisitor<TNode>(NodeList, n => n.Slot.ToNonInstanceSlot() == niCriteria);
        }

        #endregion

        /// <summary>
        /// Field initializers run before constructor bodies, so this list already exists when the
        /// constructors hand it to the visitor.
        /// </summary>
        protected readonly IList<TNode> NodeList = new List<TNode>();

        public virtual bool IsEmpty => false;

        public abstract object Value { get; }

        protected void DoSelection()
        {
            // Clearing first stops results from earlier selections from piling up.
            NodeList.Clear();
            _selector.Visit(_root);
        }
    }
}
