/*
 * Describes one installed module by abbreviation, package type (individual or business) and an
 * integer version.
 */
using System.Runtime.Serialization;

namespace Sollavo.Aldeno.Comm
{
    [DataContract]
    public class ModuleVersionInfo
    {
        [DataMember]
        public string ModuleAbbr { get; set; }

        [DataMember]
        public PackageType PackageType { get; set; }

        [DataMember]
        public int Version { get; set; }
    }
}
