namespace Sollavo.Taxes.BankProducts.Xr.XRProcessor
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net.Http;
    using System.Xml.Linq;

    /* This is the main class that initiate the Return Copy process.
       We pass or create following objects in the sequence:
       1. binderAdaptor(interface between Sollavo.App and the environment),
       2. the config object for Return Copy, and
       3. the data builder object by binderAdaptor and config

       Finally, we send the request to the XR server if everything goes well.
     */
    public class RCXRProcessor: IXRProcessor
    {
        public bool Process(string configPath, IReturnBinderAdaptor binderAdaptor, bool loadAlternateKey)
        {
            if (!File.Exists(configPath))
            {
                throw new FileNotFoundException(String.Format("Config file not found: {0}", configPath));
            }

            if (binderAdaptor == null)
            {
                throw new ArgumentNullException("binderAdaptor");
            }

            // Reading the config also reads the URL, so a bad config fails before any request is
            // built.
            var config = new XRConfig(configPath);

            var xrDataBuilder = new XRDataStringBuilder(binderAdaptor, config);

            var request = xrDataBuilder.Build();

            var xrPost = new XRPost();

            // Returns true only when Send reports success; a failed send returns false rather than
            // throwing.
            if (xrPost.Send(request, binderAdaptor, config.URL))
            {
                return true;
            }

            return false;
        }
    }

    public class XRConfig: IXRConfig
    {
        private IList<XRConfigFieldEntry> entries;

        private XDocument xDoc;

        /// <summary>
        /// Stays empty only if ReadUrl never assigns it; the constructor always overwrites it.
        /// </summary>
        private string url = String.Empty;

        public XRConfig(string filename)
        {
            XRConfigReader reader = new XRConfigReader(filename);

            // Entries follow the config's form order, then entry order within each form.
            this.entries = reader.Read();

            this.url = reader.ReadUrl();
        }

        public IList<XRConfigFieldEntry> Entries
        {
            get
            {
                return this.entries;
            }
        }

        public string URL
        {
            get
            {
                return this.url;
            }
        }

        /// <summary>
        /// Never assigned here, so this property always returns null.
        /// </summary>
        public XDocument xDocument
        {
            get
            {
                return this.xDoc;
            }
        }
    }

    public class XRConfigFieldEntry : IXRConfigFieldEntry
    {
        public string FormId
        {
            get;
            set;
        }

        public string FieldId
        {
            get;
            set;
        }

        /// <summary>
        /// Taken from the Length attribute; it is not checked for negative or zero values.
        /// </summary>
        public int DataLength
        {
            get;
            set;
        }

        public FieldDataType DataType
        {
            get;
            set;
        }

        public string Format
        {
            get;
            set;
        }
    }
}
