/*
 * Builds a URL whose query string carries data that has been RSA-encrypted in chunks. Encrypt
 * takes the key, base URL and version from the alternate key file set by LoadAlternateKey, or
 * falls back to the built-in values. It splits the data into chunks small enough for the key,
 * encrypts each one, Base64-encodes and URL-escapes it, and appends the results as s1..sN after
 * the v and s0 (chunk count) parameters. Test mode, detected by a marker file, switches the
 * default base URL.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Xml;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.BankProducts.Xr.XRProcessor
{
    [ComVisible(false)]
    [Guid("3D0844B5-E426-4F83-A91A-367DDF70292F")]
    public interface IXREncrypt
    {
        void LoadAlternateKey(string path);
        string Encrypt(string data);
    }

    public class XREncrypt : IXREncrypt
    {
        /// <summary>
        /// Stays empty until LoadAlternateKey accepts a path, and is read only by Encrypt.
        /// </summary>
        string alternateKeyFile;

        /// <summary>
        /// Built-in RSA public key in the XML RSAKeyValue form that FromXmlString accepts; it is
        /// used whenever the alternate file can't supply one.
        /// </summary>
        const string dxk =  "<RSAKeyValue><Modulus>" +
                            "y8qi0wsDWO6Qji2NsmlB3S+sj9f6DO3E43+AliK6e9VVhRSXiv+5B6REsV4W8rq7" +
                            "CY4WEqEpMfs/5M2uYnXcMZknu0RNGSlF6cqBeVIZBEOIzPvhIx3qfoIGIcOCMT/I" +
                            "OuiFgNpDI/+9v9kByy/i4BAtozRoS0EO1O9FYZvwISiTK3UkrjtAeePWpRtKGAnn" +
                            "Ab4Wly6c9P3TXK4wqxZH41NGUZMPgFdNbllEAlTe2r9LSmFyaIfBXYUfhN4z/4LD" +
                            "QD9gC6AlwhuVGsq+pRO4n7yTkruYsVN9ey2CpwZIsoOfPUTEtfUMPlqSwP2d24jS" +
                            "aviyNu7YwdmVd+MOngDGBQ==" +
                            "</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        const string qaBaseURL  = "https://w.qa-refunds.example/s.aspx";
        const string prodBaseURL = "https://w.refunds.example/s.aspx";

        /// <summary>
        /// Sent as the v parameter whenever the alternate file does not supply a FileVersion.
        /// </summary>
        const string deffileversion = "1.1";

        string key;
        /// <summary>
        /// Encrypt overwrites this with the QA URL once test mode is seen; because it is an
        /// instance field, the change persists for later calls on the same instance even after the
        /// marker file is removed.
        /// </summary>
        string defbaseurl = "https://w.refunds.example/s.aspx";

        public XREncrypt()
        {
            key = dxk;
            alternateKeyFile = String.Empty;
        }


        /// <summary>
        /// Checks only that the file exists and stores the path; the contents are parsed on each
        /// Encrypt call, so an invalid file, or one removed later, falls back to the built-in key
        /// without an error.
        /// </summary>
        public void LoadAlternateKey(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(String.Format("Path: {0}", path));
            }


            alternateKeyFile = path;
        }


        public String Encrypt(String data)
        {
            // Test mode is checked on every call, before the defaults below are copied.
            if (IsTestMode())
            {
                defbaseurl = qaBaseURL;
            }


            string baseURL = defbaseurl;
            string fileversion = deffileversion;
            string useKey = key;

            // A 100-byte chunk is used for any key size other than 2048 bits.
            var chunkSize = 100;

            StringBuilder sb = new StringBuilder();
            RSACryptoServiceProvider RSA = null;

            try
            {
                XmlDocument doc = new XmlDocument();
                // Any failure to load or parse the file lands in the catch below, which uses the
                // built-in key, URL and version.
                doc.Load(alternateKeyFile);

                var fileinfo = doc.GetElementsByTagName("FileVersion");
                var urlinfo = doc.GetElementsByTagName("BaseURL");
                var keyinfo = doc.GetElementsByTagName("PublicKey");


                // The file's values are used only when each element appears exactly once, and
                // PublicKey's inner XML must be an RSAKeyValue; a missing or duplicated element
                // selects the built-in values.
                if (fileinfo.Count == 1 && urlinfo.Count == 1 && keyinfo.Count == 1)
                {
                    fileversion = fileinfo[0].InnerText;
                    baseURL = urlinfo[0].InnerText;

                    RSA = new RSACryptoServiceProvider();
                    RSA.FromXmlString(keyinfo[0].InnerXml);
                }
                else
                {
                    baseURL = defbaseurl;
                    fileversion = deffileversion;
                    useKey = key;
                    RSA = new RSACryptoServiceProvider();
                    RSA.FromXmlString(useKey);
                }



            }
            catch
            {
                baseURL = defbaseurl;
                fileversion = deffileversion;
                useKey = key;
                RSA = new RSACryptoServiceProvider();
                RSA.FromXmlString(useKey);
            }


            // Encrypt with false uses PKCS#1 v1.5 padding, which limits each block to the key size
            // in bytes minus 11: 256 − 11 = 245 for a 2048-bit key, so 220-character ASCII chunks
            // fit.
            if (RSA.KeySize == 2048)
            {
                chunkSize = 220;
            }



            // For example, 500 characters with chunkSize 220 gives 2 full chunks plus a remainder of
            // 60, so 3 chunks.
            int chunkCount = data.Length / chunkSize;

            if (data.Length % chunkSize > 0)
            {
                chunkCount = chunkCount + 1;
            }



            // With three chunks the result is base?v=1.1&s0=3&s1=..&s2=..&s3=..; empty data gives
            // s0=0 and no segments.
            sb.Append(baseURL + "?v=" + fileversion + "&s0=" + chunkCount.ToString());
            for (int i = 1; i <= chunkCount; i++)
            {
                int startIndex = (i - 1) * chunkSize;
                byte[] databyte = null;
                // Only the last chunk can be shorter, and it takes the rest of the string.
                if (startIndex + chunkSize <= data.Length)
                {
                    // Encode the data string into a byte array.
                    databyte = ASCIIEncoding.ASCII.GetBytes(data.Substring(startIndex, chunkSize));
                }
                else
                {
                    // Encode the data string into a byte array.
                    databyte = ASCIIEncoding.ASCII.GetBytes(data.Substring(startIndex));
                }

                // Encrypt the data and store it in the encryptedData Object.
                byte[] encryptedData = RSA.Encrypt(databyte, false);

                // Base64 output can contain '+', '/' and '=', which are escaped so each segment
                // survives as a query value.
                var edString = Uri.EscapeDataString(Convert.ToBase64String(encryptedData));


                sb.Append("&s" + i + "=" + edString);
            }


            return (sb.ToString());
        }

        private static bool IsTestMode()
        {
            // Only the marker file's existence in the current working directory matters; its
            // contents are ignored.
            return File.Exists(Path.Combine(Directory.GetCurrentDirectory(), XRResources.QAXRTestFile));
        }
    }
}
