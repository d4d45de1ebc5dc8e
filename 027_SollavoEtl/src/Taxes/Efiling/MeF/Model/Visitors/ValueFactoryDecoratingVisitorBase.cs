using System;
using System.Collections.Generic;
using Sollavo.Core;
using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Values;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    /// <summary>
    /// Base of the visitors that give nodes values from factories keyed by element name or by
    /// slot path.
    /// </summary>
    public abstract class ValueFactoryDecoratingVisitorBase<TInfo> : IValueNodeVisitor<MefValueNode>
        where TInfo : SchemaInfoBase
    {
        private readonly IDictionary<string, Func<MefValueNode, TInfo, IDataValue>> _factories =
            new Dictionary<string, Func<MefValueNode, TInfo, IDataValue>>();

        public abstract string Name { get; }

        public abstract void Visit(MefValueNode node);

        protected void AddFactory(string key, Func<MefValueNode, TInfo, IDataValue> factory)
        {
            _factories[key] = factory;
        }

        protected bool FactoryExists(string key)
        {
            return _factories.ContainsKey(key);
        }

        protected Result<Func<MefValueNode, TInfo, IDataValue>> GetValueFactory(string key)
        {
            return _factories.TryFind(key);
        }

        /// <summary>
        /// Sets the value the factory for the node's slot (nodeLookup) or the info's name gives;
        /// false when there is no factory or it gives null.
        /// </summary>
        protected virtual bool SetNodeValue(MefValueNode node, TInfo info, bool nodeLookup = false)
        {
            var f = nodeLookup ? GetValueFactory(node.Slot.Id) : GetValueFactory(info.Name);
            if (!f.IsSuccess)
            {
                return false;
            }

            IDataValue dataValue = f.Value(node, info);
            if (dataValue == null)
            {
                return false;
            }

            node.Value = dataValue;
            return true;
        }

        /// <summary>
        /// Adds the child the info names, valued by its factory, unless there is no factory for it
        /// or the child already has a value.
        /// </summary>
        protected void AddChild(MefValueNode node, TInfo info, bool nodeLookup)
        {
            if (!FactoryExists(info.Name))
            {
                return;
            }

            bool created;
            var child = (MefValueNode)node.GetChild(new DataSlotSegment(info.Name), true, out created);
            if (created)
            {
                child.NodeInfo = info;
                child.IsAttribute = info is AttributeInfo;
            }

            if (created || child.DataValue == null || child.DataValue.IsEmpty)
            {
                SetNodeValue(child, info, nodeLookup);
            }
        }
    }
}
