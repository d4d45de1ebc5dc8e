/*
 * Posts an XrRequest as JSON to the XR service and blocks until it gets a reply, showing problems
 * to the user in message boxes. Send returns true only when the reply's Message is "Valid"; on
 * that path it first writes the returned record id and the request's tx_id back through the
 * adaptor. Timeouts, 404 responses and other rejections return false.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Threading;

namespace Sollavo.Taxes.BankProducts.Xr.XRProcessor
{
    public class XRPost
    {

        public bool Send(XrRequest req, IReturnBinderAdaptor adaptor, string url)
        {
            using (HttpClient client = new HttpClient())
            {
                // The relative path "api/melrilix" is resolved against this base; under URI rules,
                // a base without a trailing slash loses its last path segment.
                client.BaseAddress = new System.Uri(url);

                // When the 15 seconds run out, a TaskCanceledException surfaces, wrapped in an
                // AggregateException by .Result, and is handled below.
                client.Timeout = TimeSpan.FromSeconds(15);

                try
                {
                    var postTask = client.PostAsJsonAsync("api/melrilix", req);

                    // Result blocks the calling thread until the response arrives or the timeout
                    // expires.
                    var res = postTask.Result;

                    if(res.IsSuccessStatusCode)
                    {


                        var readTask = res.Content.ReadAsAsync<XRPostResult>();

                        XRPostResult result = readTask.Result;

                        

                        // The returned URL is opened in a separate browser window, whatever the
                        // Message value is.
                        if(!String.IsNullOrEmpty(result.URL))
                        {
                            var wb = new WebBrowser();
                            wb.Navigate(result.URL, true);
                            wb.AllowNavigation = false;
                            wb.BringToFront();
                        }

                        if(result.Message.Equals("Valid", StringComparison.OrdinalIgnoreCase))
                        {
                            // Neither adaptor call is inside a catch that handles its exceptions,
                            // so a failure here propagates to the caller.
                            adaptor.SetEntryValueAsString("RB-1", "RECORDID", result.xrID.ToString());
                            adaptor.SetEntryValueAsString("0RBRAL", "GUID", req.tx_id.ToString());

                            return true;
                        }

                        MessageBox.Show(String.Format("The following response was received from XR:  Message: {0}; Description: {1}", result.Message, result.Description));
                        
                        return false;

                    }

                    // A 404 gets its own message; every other non-success status reports the
                    // reason phrase.
                    if(res.StatusCode == System.Net.HttpStatusCode.NotFound)
                    {
                        MessageBox.Show("XR service not available.");
                        return false;
                    }

                    MessageBox.Show(String.Format("Request rejected by XR:  Reason:  {0}", res.ReasonPhrase));
                    
                    return false;

                }
                catch (AggregateException exAgg)
                {
                    // A timeout gets a specific message; another inner exception with an empty
                    // message returns false without showing anything.
                    if (exAgg.InnerException is TaskCanceledException)
                    {
                        MessageBox.Show("Call to XR timed out while attempting to connect.  Please try again.");
                    }
                    else if (!String.IsNullOrEmpty(exAgg.InnerException.Message))
                    {
                        MessageBox.Show(String.Format("Exception occurred during call to XR:  Message:  {0}.", exAgg.InnerException.Message));
                    }

                    return false;
                }
                catch (TaskCanceledException exTC)
                {
                    // This is reported as a timeout only when its token was not cancelled.
                    if (!exTC.CancellationToken.IsCancellationRequested)
                    {
                        MessageBox.Show("Call to XR timed out while attempting to connect.  Please try again.");
                    }

                    return false;
                }
            }
        }
    }

    /// <summary>
    /// Response body, bound by property name; Send reads only URL, Message, Description and xrID.
    /// </summary>
    class XRPostResult
    {
        public string txID { get; set; }
        public string xrID { get; set; }

        public string Message { get; set; }
        public string Description { get; set; }
        public string URL { get; set; }
        public string PDF_filename { get; set; }
    }
}
