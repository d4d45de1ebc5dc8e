/*
 * Gives a typed default value to element nodes that have no value of their own but carry at least
 * one set attribute and no child elements. The tree is walked bottom-up. The default factory is
 * found by the schema type's name and, failing that, by its direct base type's name. Factories
 * exist for string, boolean, the integer types and decimal, producing an empty string, false, 0 or
 * 0.00.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Values;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    public class MefElementDefaults : IValueNodeVisitor<MefValueNode>
    {
        /// <summary>
        /// Lookups ignore case, so "Boolean" finds the "boolean" factory, and AddFactory overwrites
        /// an existing name.
        /// </summary>
        private readonly IDictionary<string, Func<MefValueNode, TypeInfo, IDataValue>> _defaultValueFactoryCache = new Dictionary<string, Func<MefValueNode, TypeInfo, IDataValue>>(StringComparer.OrdinalIgnoreCase);

        public MefElementDefaults()
        {
            AddFactory("string", (n, ti) => ConstDataValue.Create(string.Empty, true));
            AddFactory("boolean", (n, ti) => ConstDataValue.Create(false, true));
            AddFactory("integer", (n, ti) => ConstDataValue.Create(0, true));
            AddFactory("long", (n, ti) => ConstDataValue.Create(0, true));
            AddFactory("nonNegativeInteger", (n, ti) => ConstDataValue.Create(0, true));
            AddFactory("positiveInteger", (n, ti) => ConstDataValue.Create(0, true));
            AddFactory("decimal", (n, ti) => ConstDataValue.Create(0.00, true));
        }

        private void AddFactory( string name, Func<MefValueNode, TypeInfo, IDataValue> factory )
        {
            _defaultValueFactoryCache[name] = factory;
        }

        public string Name => "MefElementDefaults";

        public void Visit( MefValueNode node )
        {
            node.Children.ForEach( n => n.Visit( this ) );

            // Nodes that already have a value, and attribute nodes, are skipped.
            if ( !node.ValueIsEmpty || node.IsAttribute )
            {
                return;
            }
            
            bool hasAttributeThatIsSet = node.Children.Any(c => c.IsAttribute && !c.ValueIsEmpty);
            bool hasSiblingsThatAreNotAttributes = node.Children.Any( c => !c.IsAttribute );
            // Example: an empty element with a set attribute and no child elements is filled. An
            // element with a child element, or with only empty attributes, is left alone.
            if ( !hasAttributeThatIsSet || hasSiblingsThatAreNotAttributes )
            {
                return;
            }

            CreateDefaultDataValueForNode(node);
        }

        private void CreateDefaultDataValueForNode( MefValueNode node )
        {
            ElementInfo info = node.ElementInfo;
            if ( info == null )
            {
                return;
            }

            TypeInfo typeInfo = info.TypeInfo;
            if ( typeInfo == null )
            {
                return;
            }

            Result<Func<MefValueNode, TypeInfo, IDataValue>> random = TryFindFactory(typeInfo);
            if ( random.IsSuccess )
            {
                // When no factory matches, the node's DataValue is left unchanged.
                node.DataValue = random.Value(node, typeInfo);
            }
        }

        private Result<Func<MefValueNode, TypeInfo, IDataValue>> TryFindFactory( TypeInfo typeInfo )
        {
            Result<Func<MefValueNode, TypeInfo, IDataValue>> textInfo = _defaultValueFactoryCache.TryFind(typeInfo.Name);
            // Only one level of derivation is checked. A type restricting "decimal" gets 0.00, but
            // a type derived from that type gets nothing unless its base type's name is
            // registered.
            if ( !textInfo.IsSuccess && typeInfo.BaseType != null )
            {
                textInfo = _defaultValueFactoryCache.TryFind(typeInfo.BaseType.Name);
            }

            return textInfo;
        }
    }
}
