/*
 * Client side of printing: sends a request, then reads its status and response by Guid.
 */
using FenteDor.Core;

namespace FenteDor.Taxes.Printing
{
    public interface IPrintClient
    {
        void SendRequest(PrintRequest request);

        PrintRequestStatus GetRequestStatus(System.Guid requestId);

        PrintResponse GetResponse(System.Guid requestId);
    }
}
