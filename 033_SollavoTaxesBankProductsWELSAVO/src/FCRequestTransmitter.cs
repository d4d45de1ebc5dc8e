/*
 * Posts an XML string as UTF-8 text/xml to a URL and keeps the reply body as a string. Send checks
 * its arguments, records the request, then catches every exception from the HTTP exchange, so a
 * failure shows only as XmlRequestResponse not being filled.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{
	internal class FCRequestTransmitter
	{
		/// <summary>
		/// These constants are exposed only through the static properties below. Send uses its url
		/// argument, not these.
		/// </summary>
		private const string defaultTestWelsavoUrl = "https://test.prepaid.example";
		private const string defaultWelsavoUrl = "https://prepaid.example/xml/XMLServlet";

		public FCRequestTransmitter()
		{
			this.XmlRequest = string.Empty;
			this.XmlRequestResponse = string.Empty;
		}

		public string XmlRequest { get; private set; }

		public string XmlRequestResponse { get; private set; }

		#region Properties

        public static string MELRILIXFinancialConnectURL
        {
            get
            {
                return defaultWelsavoUrl;
            }
        }
        public static string MELRILIXFinancialConnectTestURL
        {
            get
            {
                return defaultTestWelsavoUrl;
            }
        }
		#endregion

		public void Send(string url, string xmlRequest)
		{
			// These checks sit outside the try block, so empty arguments do throw to the caller.
			if (string.IsNullOrEmpty(url)) { throw new ArgumentNullException("url"); }
			if (string.IsNullOrEmpty(xmlRequest)) { throw new ArgumentNullException("xmlRequest"); }


			this.XmlRequest = xmlRequest;

			try
			{
				var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
				httpWebRequest.ContentType = "text/xml";
				httpWebRequest.Method = "POST";
                httpWebRequest.KeepAlive = true;

				using (var stream = httpWebRequest.GetRequestStream())
				{
					var bytes = Encoding.UTF8.GetBytes(this.XmlRequest);
					stream.Write(bytes, 0, bytes.Length);
					stream.Close();
				}

                
				using (var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
				{
					using(var respStream = httpWebResponse.GetResponseStream())
					{
						using(var sr = new StreamReader(respStream))
						{
                            // Only a successful response reaches this line. An HTTP error status
                            // raises WebException, which is swallowed, leaving whatever value the
                            // property held before.
                            this.XmlRequestResponse = sr.ReadToEnd();
						}
						httpWebResponse.Close();
					}
				}
			}
			catch (WebException)
			{
			}
			catch (Exception)
			{
			}
		}
	}
}
