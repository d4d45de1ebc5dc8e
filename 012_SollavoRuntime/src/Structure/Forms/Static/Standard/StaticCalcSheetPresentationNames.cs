/*
 * Collects a static calc sheet's presentation names in insertion order, keeping duplicates.
 */
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Runtime.Structure.Forms.Static.Standard
{
	internal class StaticCalcSheetPresentationNames : IStaticCalcSheetPresentationNames
	{
		/// <summary>
		/// Created on the first Add, so an instance that never receives a name allocates no list.
		/// Until then, Count returns 0 and Names returns an empty sequence.
		/// </summary>
		private List<string> _names;

		public int Count
		{
			get
			{
				return _names != null
					? _names.Count
					: 0;
			}
		}

		public IEnumerable<string> Names
		{
			get { return _names ?? Enumerable.Empty<string>(); }
		}

		public void Add(string name)
		{
			if (_names == null)
			{
				_names = new List<string>();
			}

			_names.Add(name);
		}
	}
}
