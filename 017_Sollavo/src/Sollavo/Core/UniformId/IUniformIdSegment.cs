/*
 * Describes one id segment: an axis, a raw value, and a typed accessor for that value.
 */
namespace Sollavo.Core.UniformId
{
    public interface IUniformIdSegment
    {
        UniformIdAxis Axis { get; }
        object Value { get; }
        T GetValue<T>();
    }
}
