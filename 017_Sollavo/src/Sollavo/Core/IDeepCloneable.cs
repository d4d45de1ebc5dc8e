/*
 * Describes a type that deep-copies itself; the self-referencing constraint makes DeepClone return
 * the implementer's own type.
 */
namespace Sollavo.Core
{
    public interface IDeepCloneable<out TSelf> where TSelf : IDeepCloneable<TSelf>
    {
        TSelf DeepClone();
    }
}
