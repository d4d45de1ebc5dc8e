/*
 * Adds a Read overload that takes an extra context value alongside the medium being read.
 */
namespace Sollavo.Core.IO
{
    public interface IReaderWithContext<in TMedium, out TContent, in TContext>: IReader<TMedium, TContent>
    {
        TContent Read(TMedium medium, TContext context);
    }
}
