/*
 * Ways to resolve a master version: exact match, latest available, skip or error.
 */
namespace Sollavo.Runtime.Structure.Forms.Static
{
    public enum VersionResolutionBehavior
    {
        ExactMatch,
        LatestAvailable,
        Skip,
        Error,
    }
}
