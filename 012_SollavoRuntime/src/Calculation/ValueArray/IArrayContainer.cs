using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Calculation.ValueArray
{
    /// <summary>
    /// An element of the active model that holds value arrays under its id.
    /// </summary>
    public interface IArrayContainer
    {
        /// <summary>
        /// Makes an empty array under the segment, so that the array's id is the container's id
        /// and the segment.
        /// </summary>
        IValueArray CreateArray(IUniformIdSegment segment);
    }
}
