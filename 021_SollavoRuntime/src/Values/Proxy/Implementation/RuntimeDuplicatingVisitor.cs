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
            return ((IRuntimeValueCreator<TDestValue>)RuntimeValueProxy<TDestValue>.Proxy).CreateValue(value);
        }

        /// <summary>
        /// One shared instance. The visitor has no fields of its own, so sharing it is stateless.
        /// </summary>
        public static IRuntimeValueVisitor<System.UnusedType, TSourceValue, TDestValue> Duplicator
            = new RuntimeDuplicatingVisitor<TSourceValue, TDestValue>();

    }
}
