/*
 * Describes one attachment mapping for a named target: element roots, a relative element path and
 * an expected value.
 */
using Sollavo.Etl.Storage;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Configuration {
    public class AttachmentMap {
        public string TargetName { get; set; }
        public string DocumentElementRoot { get; set; }
        public string DocumentChildMatchName => "Desc";
        public string ElementRoot { get; set; }
        public string ElementPath { get; set; }
        public string FullElementPath {
            get {
                // Only outer slashes are trimmed, so ElementRoot "/Return/" with ElementPath
                // "Data/X/" yields "/Return/Data/X"; a null ElementRoot or ElementPath throws
                // here.
                var root = "/" + this.ElementRoot.Trim('/') + "/";
                return root + this.ElementPath.Trim('/');
            }
        }
        public string ElementValue { get; set; }
    }
}
