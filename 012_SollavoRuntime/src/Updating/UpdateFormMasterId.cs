using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.Updating
{
    /// <summary>
    /// A form to fetch: its master id, and whether the original version (else a revision) is
    /// wanted.
    /// </summary>
    public class UpdateFormMasterId
    {
        public FormMasterId Id { get; set; }

        public bool IsOriginalVersion { get; set; }
    }
}
