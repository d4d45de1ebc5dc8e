/*
 * Lets ids serve as dictionary or set keys by structure: equality uses IsEqualTo, and hashing
 * combines every segment up to the root.
 */
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Core.UniformId
{
    public class UniformIdEqualityComparer : IEqualityComparer<IUniformId>
    {
        public static readonly UniformIdEqualityComparer Default = new UniformIdEqualityComparer();

        #region IEqualityComparer<IUniformId> Members

        public bool Equals(IUniformId x, IUniformId y)
        {
            // IsEqualTo handles null ids, and two nulls count as equal.
            return x.IsEqualTo(y);
        }

        public int GetHashCode(IUniformId obj)
        {
            return UniformIdExtensions.GetHashCode(obj);
        }

        #endregion
    }
}
