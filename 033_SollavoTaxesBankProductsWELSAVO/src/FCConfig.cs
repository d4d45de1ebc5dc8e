/*
 * Holds connection settings exposed to COM callers: a base URL, source and routing ids, a test
 * indicator, and a basic-auth user and password. ReadFromFile opens the named file for shared
 * reading and hands the stream to FCConfigReader, whose result replaces the defaults entirely. A
 * missing file yields the built-in default settings taken from proxy constants.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Sollavo.Taxes.BankProducts.WELSAVO.Proxy;
using static Sollavo.Taxes.BankProducts.WELSAVO.Proxy.Security;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{
    [ComVisible(true)]
    [Guid("19E9D9EC-9714-4B1B-999E-A16BC6DC4D49")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class FCConfig
    {
        public FCConfig()
        {
            // Every setting starts as an empty string, not null, for objects built directly rather
            // than read from a file or taken from the default.
            this.BaseUrl = string.Empty;
            this.SrcID = String.Empty;
            this.TestInd = String.Empty;
            this.RoutingID = String.Empty;
            this.UserID = String.Empty;
            this.Pwd = String.Empty;
        }

        public string BaseUrl { get; set; }

        public string SrcID { get; set; }

        public string TestInd { get; set; }

        public string RoutingID { get; set; }

        public string UserID { get; set; }

        public string Pwd { get; set; }

        #region Static Methods

        /// <summary>
        /// Reads a FINDConnect.Config file into an object.
        /// </summary>
        public static FCConfig ReadFromFile(string fileName)
        {
            // Only wraps the path in a FileInfo; a missing path is handled by the overload and
            // returns defaults rather than raising an error.
            return ReadFromFile(new FileInfo(fileName));
        }

        /// <summary>
        /// Reads a FINDConnect.Config file into an object.
        /// </summary>
        public static FCConfig ReadFromFile(FileInfo file)
        {
            var config = FCConfig.DefaultConfig;

            if(!file.Exists) {
                // This returns the shared static default instance itself, so a caller that changes
                // its properties changes them for every later DefaultConfig user.
                return config;
            }

            // Read the XML document 
            using(var stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // Populate the FCConfig from the file.
                var configReader = new FCConfigReader();
                config = configReader.Read(stream);
            }

            return config;
        }
        #endregion

        #region Static Properties

        /// <summary>
        /// Built once when the type is initialized, from constants on the transmitter and proxy
        /// parameter types.
        /// </summary>
        private static readonly FCConfig defaultConfig = new FCConfig()
                                                             {
                                                                 BaseUrl = FCRequestTransmitter.MELRILIXFinancialConnectURL,
                                                                 SrcID = PrcsParms.SrcID,
                                                                 TestInd = PrcsParms.TestInd,
                                                                 RoutingID = SvcParms.RoutingID,
                                                                 UserID = BasicAuth.UsrID,
                                                                 Pwd = BasicAuth.Pwd
                                                             };

        /// <summary>
        /// Gets a default <see cref="FCConfig"/> object.
        /// </summary>
        public static FCConfig DefaultConfig
        {
            get
            {
                return FCConfig.defaultConfig;
            }
        }
        #endregion
    }
}
