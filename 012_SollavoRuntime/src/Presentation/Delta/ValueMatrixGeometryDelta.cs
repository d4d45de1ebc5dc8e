using System.Runtime.Serialization;

namespace Sollavo.Runtime.Presentation.Delta
{
    /// <summary>
    /// A change to the geometry of a value matrix. Deltas carry these as a list, and nothing
    /// yet reads or writes one, so it holds no fields.
    /// </summary>
    [DataContract]
    public class ValueMatrixGeometryDelta
    {
    }
}
