/*
 * Defines a COM-visible contract for reading input as a byte array.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors
{
    /// <summary>
    /// The fixed GUID gives COM clients a stable interface identity.
    /// </summary>
    [Guid("D78197B0-0E38-456c-A770-4F34661BECB9"), 
    ComVisible(true)]
	public interface IInAdaptor
	{
		byte[] ReadFromAdaptor();
	}
}
