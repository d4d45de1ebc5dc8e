/*
 * Maps one data element to another.
 */
namespace Sollavo.Etl
{
    public interface ITransform
    {
        IDataElement Transform(IDataElement element);
    }
}
