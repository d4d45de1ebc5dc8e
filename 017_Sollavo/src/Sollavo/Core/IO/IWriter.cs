/*
 * Describes writing content into a medium; the write does not return a value.
 */
namespace Sollavo.Core.IO
{
    public interface IWriter<in TMedium, in TContent>
    {
        void Write(TMedium medium, TContent content);
    }
}
