using Sollavo.Core;

namespace Sollavo.Etl.Model
{
    /// <summary>
    /// Converts a data value to T; a value that can't be converted gives a failed result.
    /// </summary>
    public interface IDataValueConverter<T>
    {
        Result<T> Convert(IDataValue input);
    }
}
