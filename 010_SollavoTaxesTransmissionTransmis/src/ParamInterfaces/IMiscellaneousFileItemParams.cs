/*
 * Describes a miscellaneous file item to COM clients: names, version and type ids, schema version
 * and data through IInAdaptor.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces
{
    [ComVisible(true)]
    [Guid("72ED52B3-0982-4CB0-A555-E31C9D4EB5FB")]
    public interface IMiscellaneousFileItemParams
    {
        string Name { get; }
        string Filename { get; }
        int VersionTypeId { get; }
        string Version { get; }
	    bool Uprotected { get; }
        int PackageTypeId { get; }
        string SchemaVersion { get; }
        /// <summary>
        /// The other members match IVersionItemParams in type and order.
        /// </summary>
        IInAdaptor ItemData { get; }
    }
}
