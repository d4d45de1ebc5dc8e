using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Leads
{
    /// <summary>
    ///     Default implementation of the device information collected for a return.
    /// </summary>
    [ComVisible(true)]
    [Guid("4A4C19C6-6682-42C3-9C0D-409141D8307E")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DeviceInfoInstance : IDeviceInfoInstance
    {
        /// <inheritdoc />
        public string IPAddress { get; set; }

        /// <inheritdoc />
        public string DeviceID { get; set; }

        /// <inheritdoc />
        public string IPTimeStamp { get; set; }

        /// <inheritdoc />
        public string IPPort { get; set; }
    }
}
