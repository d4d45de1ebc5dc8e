/*
 * A COM-visible, read-only contract for one versioned item: name, file, version and schema
 * strings, two integer type ids and the Uprotected flag.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Guid("946f8f99-2387-4bea-8066-31ef84b0dc3a"), ComVisible(true)]
    public interface IVersionItemParams
    {
        string Name { get;}
        string Filename { get;}
        int VersionTypeId { get;}
        string Version { get; }
        bool Uprotected { get; }
        int PackageTypeId { get; }
        string schemaVersion { get;}
    }
}
