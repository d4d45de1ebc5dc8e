/*
 * Immutable axis-and-value pair. The copying constructor reads another segment's Axis and Value
 * once, so the copy does not follow a segment whose properties change later.
 */
namespace Sollavo.Core.UniformId {
    public class PortableIdSegment : IUniformIdSegment {
        private readonly UniformIdAxis _axis;
        private readonly object _value;

        public PortableIdSegment(UniformIdAxis axis, object value) {
            _axis = axis;
            _value = value;
        }

        public PortableIdSegment(IUniformIdSegment segment) {
            this._axis = segment.Axis;
            this._value = segment.Value;
        }

        public UniformIdAxis Axis {
            get { return _axis; }
        }

        public object Value {
            get { return _value; }
        }

        /// <summary>
        /// A plain cast: it throws InvalidCastException when the value is not a T.
        /// </summary>
        public T GetValue<T>() {
            return (T) Value;
        }
    }
}
