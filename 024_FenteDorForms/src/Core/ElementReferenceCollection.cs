using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FenteDor.Forms.Core
{
	/// <summary>
	/// A collection of ElementReference instances that represent links to elements in the content.
	/// </summary>
	public class ElementReferenceCollection : Collection<ElementReference>
	{
		public void Add(IEnumerable<ElementReference> items)
		{
			foreach (ElementReference reference in items)
				base.Add(reference);
		}

		/// <summary>
		/// Removes any elements that match the given Predicate.
		/// </summary>
		public void RemoveMatchingReferences(ElementReference reference, Predicate<ElementReference> match)
		{
			// Iterates backwards so that removing an item does not shift items still to be
			// visited.
			for (int i = this.Count - 1; i >= 0; i--)
			{
				if (match(this[i]))
					this.RemoveAt(i);
			}
		}
	
		/// <summary>
		/// Removes any references that have the same module type and module id.
		/// </summary>
		public void RemoveMatchingModules(ElementReference reference)
		{
			this.RemoveMatchingReferences(reference, delegate(ElementReference matchItem) { return matchItem.IsSameModule(reference); });
		}
	}
}
