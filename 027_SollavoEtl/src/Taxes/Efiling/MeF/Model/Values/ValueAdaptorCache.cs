/*
 * Turns MEF value nodes into data values by looking up a factory registered under the node's type
 * name, ignoring case. When that name has no factory, lookup tries the base type's name, and for
 * union types it then tries the built-in union adaptor that the constructor registers. Failures
 * come back as Result values carrying a message instead of exceptions.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core;
using Sollavo.Etl.Model;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Values {
    public class ValueAdaptorCache {
        public const string UnionAdaptorName = "$$@UNION@$#$";
        private readonly IDictionary<string, Func<MefValueNode, TypeInfo, IDataValue>> _adaptorCache = new Dictionary<string, Func<MefValueNode, TypeInfo, IDataValue>>(StringComparer.OrdinalIgnoreCase);

        public ValueAdaptorCache() {
            // The union factory passes this cache to each UnionTypeAdaptorValue it creates.
            AddValueFactory(UnionAdaptorName, (n, ti) => new UnionTypeAdaptorValue(this, n));
        }

        public Result<IDataValue> AdaptNodeValue(MefValueNode node) {
            if (node.ValueIsEmpty) return Result.Failure<IDataValue>("ValueIsEmpty");
            if (node.NodeInfo == null) return Result.Failure<IDataValue>("Node has no associated NodeInfo");
            return AdaptNodeValue(node, node.NodeInfo.TypeInfo);
        }

        public Result<IDataValue> AdaptNodeValue(MefValueNode node, TypeInfo typeInfo) {
            if (typeInfo == null || typeInfo == TypeInfo.Empty) return Result.Failure<IDataValue>("Node has NodeInfo but no associated TypeInfo");
            if (string.IsNullOrEmpty(typeInfo.Name)) return Result.Failure<IDataValue>("TypeInfo has no associated name.");
            var func = TryFind(typeInfo.Name);
            if (!func.IsSuccess) {
                // If type "X" is unregistered but its base "Y" is registered, Y's factory runs
                // with the base TypeInfo rather than X's.
                if (typeInfo.BaseType != null && !typeInfo.IsEmptyType) {
                    func = TryFind(typeInfo.BaseType.Name);
                    if (func.IsSuccess) return Result.Success(func.Value(node, typeInfo.BaseType));
                }
                // Reached when neither name matched; a union type then uses the union adaptor with
                // the original TypeInfo.
                if (typeInfo.IsUnionType) {
                    func = TryFind(UnionAdaptorName);
                    if (!func.IsSuccess) return Result.Failure<IDataValue>("No adaptor factory for UnionTypeInfo");
                } else return Result.Failure<IDataValue>("No adaptor factory for TypeInfo");
            }
            return Result.Success(func.Value(node, typeInfo));
        }

        private Result<Func<MefValueNode, TypeInfo, IDataValue>> TryFind(string name) {
            return _adaptorCache.TryFind(name);
        }

        public void AddValueFactory(string name, Func<MefValueNode, TypeInfo, IDataValue> func) {
            // Assigning through the indexer replaces any factory already under that name,
            // including the union one.
            _adaptorCache[name] = func;
        }
    }
}
