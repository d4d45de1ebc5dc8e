/*
 * Exposes a constant user id and password through the nested static class BasicAuth. FCProcessor
 * builds its SecurityParams from Config.UserID and Config.Pwd, not from these constants.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
    {
    [Serializable]
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true, Namespace = "mtvnCWSvcReq")]
    [XmlRoot(Namespace = "mtvnCWSvcReq", IsNullable = false)]
    public static class Security
        {
        /// <summary>
        /// The values are compile-time constants, so changing them needs a rebuild, and every
        /// caller gets the same pair.
        /// </summary>
        public static class BasicAuth
            {
            private const string usrID = "YOUR_USER_ID";
            private const string pwd = "YOUR_PASSWORD";

            public static string UsrID
                {
                get
                    {
                    return usrID;
                    }
                }

            public static string Pwd
                {
                get
                    {
                    return pwd;
                    }
                }
            }
        }
    }
