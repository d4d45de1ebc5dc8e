/*
 * Describes reading content of one type out of a medium of another type.
 */
namespace Sollavo.Core.IO
{
    public interface IReader<in TMedium, out TContent>
    {
        TContent Read(TMedium medium);
    }
}
