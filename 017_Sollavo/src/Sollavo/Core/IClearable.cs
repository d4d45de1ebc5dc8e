/*
 * Describes any object whose contents can be emptied with a single Clear call.
 */
namespace Sollavo.Core
{
    public interface IClearable
    {
        void Clear();
    }
}
