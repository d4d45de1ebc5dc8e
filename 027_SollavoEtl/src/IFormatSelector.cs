/*
 * Strategy with one method, which picks an e-filing Format.
 */
using Sollavo.Etl.Taxes.Efiling;

namespace Sollavo.Etl
{
    public interface IFormatSelector
    {
        Format Select();
    }
}
