/*
 * A COM-visible, read-only contract of two string identifiers, ClientEfileId and JurisdictionId,
 * with no data adaptor.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
	[Guid("4d17d9c1-b56b-4a09-bc05-8e54a1881705"), ComVisible(true)]
	public interface IPiggybackStateParams
	{
        string ClientEfileId { get; }

        string JurisdictionId { get;}
	}
}
