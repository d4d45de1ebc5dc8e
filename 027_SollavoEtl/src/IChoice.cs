/*
 * Predicate contract in which Match tells whether a data element fits this choice.
 */
namespace Sollavo.Etl
{
    public interface IChoice
    {
        bool Match(IDataElement element);
    }
}
