/*
 * Codes exchanged with the service. Every member has an explicit integer, so stored numbers and
 * casts stay the same if members are reordered.
 */
namespace Sollavo.Aldeno.Comm
{
    /// <summary>
    /// Carried in AckRequest.Type to choose which results the request asks for.
    /// </summary>
    public enum AckRequestType
    {
        Acks = 1,
        Updates = 2,
        AcksAndUpdates = 3,
        AcksByProduct = 4,
        AcksByHighWaterMark = 5,
        TWOSafetyNetPackage = 6,
        AcksByEfileId = 7
    }

    /// <summary>
    /// Zero is Unknown, the value the response constructors assign before the service sets a real
    /// status.
    /// </summary>
    public enum ClientStatus
    {
        Unknown = 0,
        Enabled = 1,
        InvalidEFIN = 2,
        InvalidCustomerNumber = 3,
        CustomerDisabled = 4,
        InvalidAuthorization = 5,
        InvalidTransmitter = 6
    }

    /// <summary>
    /// Used by ModuleVersionInfo to mark a module as individual or business.
    /// </summary>
    public enum PackageType
    {
        Individual = 0,
        Business = 1
    }

    /// <summary>
    /// Used by Registration for the registration kind of each product.
    /// </summary>
    public enum RegisteredType
    {
        UnKnown = 0,
        UnLimited = 1,
        Prohibited = 2
    }

    /// <summary>
    /// Carried in AckResponse; a reply whose status is never set reads as Unknown (0).
    /// </summary>
    public enum RequestStatus
    {
        Unknown = 0,
        Successful = 1,
        NonEnabledClient = 2,
        InvalidProductId = 3,
        SystemError = 4,
        SystemOffline = 5,
        InvalidAuthorization = 6
    }

    /// <summary>
    /// Carried in SubmissionResponse to report the outcome of a package submission.
    /// </summary>
    public enum SubmissionStatus
    {
        Unknown = 0,
        Accepted = 1,
        NonEnabledClient = 2,
        InvalidPackage = 3,
        SystemError = 4,
        InvalidProductId = 5,
        SystemOffline = 6,
        InvalidChecksum = 7,
        InvalidAuthorization = 8,
        TWONotAlive = 9,
        InvalidClient = 10
    }

    /// <summary>
    /// Held by every response and also returned directly by RequestSystemStatus.
    /// </summary>
    public enum SystemStatus
    {
        Unknown = 0,
        Online = 1,
        Isolation = 2,
        Offline = 3
    }
}
