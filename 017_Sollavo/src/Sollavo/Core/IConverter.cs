using System;
using System.Linq;

namespace Sollavo.Core
{
    /// <summary>
    /// Converts an object of one type to an object of a different type
    /// </summary>
    /// <typeparam name="TInput">
    /// The type of object to convert from
    /// </typeparam>
    /// <typeparam name="TOutput">
    /// The type of object being converted to
    /// </typeparam>

    public interface IConverter<in TInput, out TOutput>
    {
        /// <summary>
        /// Converts the specified object
        /// </summary>
        /// <param name="input">
        /// The object being converted - the object is of type <c>TInput</c>
        /// </param>
        /// <returns>
        /// The converted object, which will be of type <c>TOutput</c>
        /// </returns>

        TOutput Convert(TInput input);
    }
}
