/*
 * A value with its own emptiness test, which each implementation defines.
 */
namespace Sollavo.Etl.Model
{
    public interface IDataValue
    {
        object Value { get; }

        bool IsEmpty { get; }
    }
}
