/*
 * COM-visible, dispatch-only collection of response errors. It can be enumerated in .NET and
 * indexed by error code string or by position, with list-style add, insert and lookup members
 * numbered by DispId for late-bound callers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{
    [Guid("BF7936D1-F1E9-4DA8-8CF7-6F95FA9F586A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IResponseErrorCollection : IEnumerable<ICBResponseError>
	{
		[DispId(1)]
		ICBResponseError this[string errCde]{get;}

		[DispId(2)]
		ICBResponseError this[int index]{get;}

		[DispId(3)]
		int Count{get;}

		[DispId(4)]
		void Add(ICBResponseError binaryAttachment);

		[DispId(5)]
		int IndexOf(ICBResponseError value);

		[DispId(6)]
		void Insert(int index, ICBResponseError value);

		[DispId(7)]
		bool Contains(ICBResponseError value);
	}
	
}
