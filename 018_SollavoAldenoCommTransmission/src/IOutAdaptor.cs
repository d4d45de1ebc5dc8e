/*
 * A COM-visible output sink that receives content when a Stream is passed to WriteToAdaptor.
 */
using System.IO;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [GuidAttribute("953A8E4E-041B-49f5-9F83-FF53BD282E21"), ComVisible(true)]
    public interface IOutAdaptor
    {
        void WriteToAdaptor(Stream input);
    }
}
