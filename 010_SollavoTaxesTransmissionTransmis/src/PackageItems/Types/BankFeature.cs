namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types
{
    /// <summary>
    /// Exposed to COM with a fixed Guid, so changing member values breaks callers built against
    /// them.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("C16CE9A3-3C88-4879-83E9-CFC320FD5465")]
    public enum BankFeature
    {
        None = 0x00,
        /// <summary>Indicates that the bank should do the PreAck Request/Response</summary>
        PreAck = 0x01
    }
}
