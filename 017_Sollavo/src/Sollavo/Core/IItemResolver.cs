/*
 * Describes a lookup that turns an identifier into a result, whatever the backing source is.
 */
namespace Sollavo.Core
{
    public interface IItemResolver<in TId, out TResult>
    {
        TResult Resolve(TId id);
    }
}
