/*
 * Exposes FastCompareTo as an IComparer, so sorts and sorted collections can order identifiers.
 */
using System;

namespace Sollavo.Core.UniformId {
    internal class FastUniformIdComparer : System.Collections.Generic.IComparer<IUniformId> {
        public Int32 Compare(IUniformId x, IUniformId y) {
            return x.FastCompareTo(y);
        }
    }
}
