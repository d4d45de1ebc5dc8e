using System;
using System.Collections.Generic;
using Sollavo.Core.Model;
using Sollavo.Core.Collections;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
	public class CellValueItem
	{
		public string Value
		{
			get;
			set;
		}

		public string DisplayText
		{
			get;
			set;
		}

		public override string ToString()
		{
			return DisplayText;
		}
	}

	/// <summary>
	/// Two items are equal only when both DisplayText and Value match, e.g. for dropping duplicate
	/// entries from a value list.
	/// </summary>
	public class CellValueItemComparer : IEqualityComparer<CellValueItem>
	{
		public bool Equals(CellValueItem cv1, CellValueItem cv2)
		{
			//Check whether the objects are the same object. 
			if (Object.ReferenceEquals(cv1, cv2))
				return true;

			//Check whether any of the objects are null.
			if (Object.ReferenceEquals(cv1, null) || Object.ReferenceEquals(cv2, null))
				return false;

			return ((cv1.DisplayText == cv2.DisplayText) &&
					(cv1.Value == cv2.Value));
		}
		/// <summary>
		/// Null properties hash as 0; XOR keeps the hash consistent with Equals since equal items
		/// hash both fields alike.
		/// </summary>
		public int GetHashCode(CellValueItem cv)
		{
			if (Object.ReferenceEquals(cv, null)) return 0;

			var hashDisplayTextName = cv.DisplayText == null ? 0 : cv.DisplayText.GetHashCode();
			var hashValue = cv.Value == null ? 0 : cv.Value.GetHashCode();

			//combines the hashcodes of the properties of the object.
			return hashDisplayTextName ^ hashValue;
		}
	}
}
