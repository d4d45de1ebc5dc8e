using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;

using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Values.Proxy.Implementation
{
    public partial class RuntimeDuplicatingVisitor<TSourceValue, TDestValue>
        : DuplicatingVisitor<TSourceValue, TDestValue>
        , IRuntimeValueVisitor<System.UnusedType, TSourceValue, TDestValue>
        where TSourceValue : class
        where TDestValue : class
    {

        /// <summary>
        /// An error is rebuilt as an error in the destination value type instead of being turned
        /// into a plain value, so errors survive duplication.
        /// </summary>
        public TDestValue Visit(System.UnusedType unusedContext, CalcValueError value)
        {
            return RuntimeValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        /// <summary>
        /// One shared instance. The visitor has no fields of its own, so sharing it is stateless.
        /// </summary>
        public static IRuntimeValueVisitor<System.UnusedType, TSourceValue, TDestValue> Duplicator
            = new RuntimeDuplicatingVisitor<TSourceValue, TDestValue>();


        /// <summary>
        /// References name cells, not values, so the same reference is made in the destination.
        /// </summary>
        public TDestValue Visit(System.UnusedType unusedContext, Runtime.Reference.IReference value)
        {
            return RuntimeValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        /// <summary>
        /// A lambda is built for one value type, so only a lambda of the destination type is kept.
        /// </summary>
        public TDestValue Visit(System.UnusedType unusedContext, RuntimeLambda<TSourceValue> value)
        {
            var creator = (IRuntimeValueCreator<TDestValue>)RuntimeValueProxy<TDestValue>.Proxy;
            var lambda = (object)value as RuntimeLambda<TDestValue>;
            return lambda != null ? creator.CreateValue(lambda) : creator.CreateValue(CalcValueError.InvalidValue);
        }

        public TDestValue VisitReflected(System.UnusedType unusedContext, TSourceValue value)
        {
            return RuntimeValueProxy<TDestValue>.Proxy.CreateReflectReference(RuntimeValueProxy<TSourceValue>.Proxy.Accept(unusedContext, value, this));
        }
    }
}
