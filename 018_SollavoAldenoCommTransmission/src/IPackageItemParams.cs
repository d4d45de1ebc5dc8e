/*
 * A COM-visible contract whose single member is an IInAdaptor that supplies the package item data.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
	[Guid("a0e44c6b-3f5c-4ab3-b0db-d3ca1a1edfe0"), ComVisible(true)]
	public interface IPackageItemParams
	{
        IInAdaptor ItemData { get;}
	}
}
