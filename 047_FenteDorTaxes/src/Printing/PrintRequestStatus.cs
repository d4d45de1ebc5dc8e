/*
 * Serializable print request states; NotDone, listed first, is the default zero value.
 */
using System;

namespace FenteDor.Taxes.Printing
{
	[Serializable]
	public enum PrintRequestStatus
	{
        NotDone,
        Done,
        Error
	}
}
