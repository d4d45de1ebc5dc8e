using System.Collections.Generic;

namespace System.Linq
{
	/// <summary>
	/// This is a simple class that provides information about an entity that has a reference to its
	/// parent entity. This class is used in combination with <see cref="EnumerableExtensions.AsHierarchy&lt;TEntity,TProperty&gt;"/>
	/// </summary>
	public class HierarchyNode<T> where T : class
	{
		/// <summary>
		/// The current entity that is being evaluated.
		/// </summary>
		public T Entity { get; set; }

		/// <summary>
		/// The hierarchical sequence that represents all child nodes for the current entity.
		/// </summary>
		public IEnumerable<HierarchyNode<T>> ChildNodes { get; set; }

		/// <summary>
		/// The hierarchical level that this item resides on.
		/// </summary>
		public int Depth { get; set; }
	}
}
