/*
 * A COM-visible input source whose whole content callers pull as one byte array.
 */
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [GuidAttribute("D78197B0-0E38-456c-A770-4F34661BECB9"), ComVisible(true)]
    public interface IInAdaptor
    {
        byte[] ReadFromAdaptor();
    }
}
