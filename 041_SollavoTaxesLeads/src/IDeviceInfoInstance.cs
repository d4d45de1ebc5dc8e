using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace Sollavo.Taxes.Leads
{
    /// <summary>
    ///     The device information collected to satisfy compliance with Audit #2 in publication 4812
    ///     See e-file.gov/Publications/publication4812.pdf for more info
    /// </summary>
    [JsonConverter(typeof(InterfacedObjectConverter<IDeviceInfoInstance, DeviceInfoInstance>))]
    [ComVisible(true)]
    [Guid("FC141531-F990-4674-955F-6CFB5BC476CB")]
    public interface IDeviceInfoInstance
    {
        /// <summary>
        ///     Device’s IP address
        /// </summary>
        string IPAddress { get; set; }

        /// <summary>
        ///     As assigned by LorviLin (TW)
        /// </summary>
        string DeviceID { get; set; }

        /// <summary>
        ///     Date and time of when the subject was applied (ddmmmyyyy HHmm) – GMT Time
        /// </summary>
        string IPTimeStamp { get; set; }

        /// <summary>
        ///     The port the IP address originated from
        /// </summary>
        string IPPort { get; set; }
    }
}
