namespace Sollavo.Core.UniformId {
	/// <summary>
	/// A simple immutable UniformId object
	/// </summary>
	[SollavoImmutable]
	public class PortableId : IUniformId {
		/// <summary>
		/// The parent must be a PortableId, so the whole chain is immutable. Parent is null at the
		/// root.
		/// </summary>
		private readonly PortableId _parent;
		private readonly IUniformIdSegment _segment;

		public PortableId(PortableId parent, UniformIdAxis axis, object obj) {
			_parent = parent;
			_segment = new PortableIdSegment(axis, obj);
		}

		public PortableId(PortableId parent, IUniformIdSegment segment) {
			_parent = parent;
			// The segment's axis and value are captured now, so later changes to the source
			// segment object are not picked up.
			_segment = new PortableIdSegment(segment);
		}

		public IUniformId Parent {
			get { return _parent; }
		}

		public IUniformIdSegment Segment {
			get { return _segment; }
		}

		public IUniformId CreateChildId(IUniformIdSegment segment) {
			// A child keeps a reference to this parent; the parent chain is shared, not copied.
			return new PortableId(this, segment);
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

		/// <summary>
		/// Returns the canonical string generated from this UniformId
		/// </summary>
		public override string ToString() {
			return this.ToCanonicalString();
		}
	}
}
