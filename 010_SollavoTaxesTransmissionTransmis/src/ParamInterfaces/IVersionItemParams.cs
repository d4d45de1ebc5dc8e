/*
 * Describes a versioned item to COM clients: names, version and type ids, a flag and schema
 * version.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces
{
    [ComVisible(true)]
    [Guid("946f8f99-2387-4bea-8066-31ef84b0dc3a")]
    public interface IVersionItemParams
    {
        string Name { get; }
        string Filename { get; }
        int VersionTypeId { get; }
        string Version { get; }
	    bool Uprotected { get; }
        int PackageTypeId { get; }
        /// <summary>
        /// Lower case here, unlike SchemaVersion in IMiscellaneousFileItemParams, so a class
        /// implementing both needs both names.
        /// </summary>
        string schemaVersion { get; }
    }
}
