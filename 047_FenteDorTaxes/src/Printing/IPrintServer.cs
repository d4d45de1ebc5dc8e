/*
 * Takes the next print request and sends responses, optionally with an expiration in seconds.
 */
namespace FenteDor.Taxes.Printing
{
    public interface IPrintServer
    {
        PrintRequest GetNextRequest();

        void SendResponse(PrintResponse response);

        void SendResponse(PrintResponse response, int expirationSeconds);
    }
}
