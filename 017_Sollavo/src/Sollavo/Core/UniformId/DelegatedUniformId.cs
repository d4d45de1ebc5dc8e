namespace Sollavo.Core.UniformId {
    /// <summary>
    /// Class to delegate instance access to an implementor of ISupportDelegatedUniformId so that
    /// a separate memory object does not need to be built for simple cases.
    /// </summary>
    public class DelegatedUniformId : IUniformId, IUniformIdSegment {
        /// <summary>
        /// Segment and Parent are read from the host on every access, so a host whose values change
        /// also changes this id.
        /// </summary>
        private readonly ISupportDelegatedUniformId _host;
        public DelegatedUniformId(ISupportDelegatedUniformId host) {
            _host = host;
        }

        UniformIdAxis IUniformIdSegment.Axis {
            get { return _host.GetUniformIdAxis(); }
        }

        object IUniformIdSegment.Value {
            get { return _host.GetUniformIdValue(); }
        }

        T IUniformIdSegment.GetValue<T>() {
            // Unboxing cast: T must match the stored value's exact type, or this throws
            // InvalidCastException.
            return (T)_host.GetUniformIdValue();
        }

        /// <summary>
        /// Checks for equality between the other UniformId and ourselves, a call that always tries the fast potential out first.
        /// </summary>
        public bool Equals(IUniformId other) {
            return this.IsEqualTo(other);
        }

        /// <summary>
        /// Comparison always places the non null guy ahead of the null guy, otherwise does a comparison on UniformId strings.
        /// </summary>
        public int CompareTo(IUniformId other) {
            return UniformIdExtensions.CompareTo(this, other);
        }

        public IUniformId Parent {
            get { return _host.GetUniformIdParent(); }
        }

        public IUniformIdSegment Segment {
            get { return this; }
        }

        public IUniformId CreateChildId(IUniformIdSegment segment) {
            // The host may return null to accept the default, which is a plain UniformId whose
            // parent is this delegated id.
            return _host.CreateChildId(segment) ?? new UniformId(this, segment);
        }

        /// <summary>
        /// Returns the canonical string generated from this UniformId
        /// </summary>
        public override string ToString() {
            return this.ToCanonicalString();
        }
    }
}
