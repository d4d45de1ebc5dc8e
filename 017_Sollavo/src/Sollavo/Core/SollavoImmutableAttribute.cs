/*
 * A marker for structs and classes, applied to Range<T>; it carries no data.
 */
using System;

namespace Sollavo.Core {
  [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class)]
  public class SollavoImmutableAttribute : Attribute {
    public SollavoImmutableAttribute() {}
  }
}
