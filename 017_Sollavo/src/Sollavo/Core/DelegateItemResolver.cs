/*
 * Adapts a function to the item resolver interface, so each Resolve call just invokes that
 * function with the id.
 */
using System;

namespace Sollavo.Core
{
  public class DelegateItemResolver<TId, TResult> : IItemResolver<TId, TResult>
  {
    private readonly Func<TId, TResult> _resolverFunc;

    public DelegateItemResolver(Func<TId, TResult> resolverFunc)
    {
      _resolverFunc = resolverFunc;
    }

    public TResult Resolve(TId id)
    {
      return _resolverFunc(id);
    }
  }
}
