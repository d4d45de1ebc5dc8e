/*
 * Defines a COM-visible integer collection that can add values, clear them and read them by index,
 * built on ICollection.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Core
{
	/// <summary>
	/// Interface IIntegerCollection
	/// </summary>
	[ComVisible(true)]
	[Guid("4BA21E7A-7621-4dcb-80C5-4237B05C9CEC")]
	public interface IIntegerCollection : ICollection, IEnumerable
	{
		int Add(int value);
		void Clear();
		int this[int index] {get;}
	}
}
