/*
 * Declares the COM-visible read-only view of one license and an indexed collection of those views,
 * with fixed GUIDs so COM clients bind to stable interface identities.
 */
using System.Runtime.InteropServices;

namespace FenteDor.Licensing
{
    [Guid("1E34A6D6-DAD4-4128-98EB-641660512F38")]
    [ComVisible(true)]
    public interface ILicenseInfo
    {
        bool IsFeatureEnabled(string featureName);
        bool IsValid();

        string AuthorizationCode { get; }
        uint ClientId { get; }
        string Key { get; }
    }

    [Guid("FC9019E1-7270-4ce7-AF00-865DB09B60A7")]
    [ComVisible(true)]
    public interface ILicenseInfoItems
    {
        ILicenseInfo this[int index] { get; }
        int Count { get; }
    }
}
