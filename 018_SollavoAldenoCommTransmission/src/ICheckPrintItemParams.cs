/*
 * A COM-visible, read-only contract that gives a BankCharacter string and an IInAdaptor for the
 * item data.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
	[Guid("C0DD5FFB-81C1-4255-A2A6-669D570B34F8"), ComVisible(true)]
	public interface ICheckPrintItemParams
	{
		string BankCharacter{ get;}

		IInAdaptor ItemData{ get;}
	}
}
