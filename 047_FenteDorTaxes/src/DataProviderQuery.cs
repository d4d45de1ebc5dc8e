/*
 * Immutable description of a carry-forward data request: client id, package id, TIN, application
 * and tax year. The public constructor sets all five values once and read-only properties expose
 * them. A protected constructor rebuilds the same five fields from a SerializationInfo.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace FenteDor.Taxes
{
    [Serializable()]
    public class DataProviderQuery
    {
        int _clientId;
        int _packageId;
        string _tin;
        ApplicationType _application;
        int _taxYear;

        /// <summary>
        /// Each key equals a private field name, and a missing key makes the SerializationInfo
        /// getters throw; _application comes back boxed and is cast to ApplicationType.
        /// </summary>
        protected DataProviderQuery(SerializationInfo info, StreamingContext context)
        {
            _clientId = info.GetInt32("_clientId");
            _packageId = info.GetInt32("_packageId");
            _tin = info.GetString("_tin");
            _application = (ApplicationType)info.GetValue("_application", typeof(ApplicationType));
            _taxYear = info.GetInt32("_taxYear");
        }

        /// <param name="application">The <see cref="ApplicationType"/> used to process the selected carryforward data.
        /// </param>
        public DataProviderQuery(int clientId, int packageId, string tin, ApplicationType application, int taxYear)
        {
            _clientId = clientId;
            _packageId = packageId;
            _tin = tin;
            _application = application;
            _taxYear = taxYear;
        }

        public int ClientId
        {
            get { return _clientId; }
        }

        public int PackageId
        {
            get { return _packageId; }
        }

        public string Tin
        {
            get { return _tin; }
        }

        public ApplicationType Application
        {
            get { return _application; }
        }

        public int TaxYear
        {
            get { return _taxYear; }
        }

        public override string ToString()
        {
            // Tin comes last in the text; for example ClientId 7 and PackageId 2 give "CID:7
            // Package:2 ...", and a null Tin prints as empty.
            return string.Format("CID:{0} Package:{1} App:{2} TaxYear:{3} Tin:{4}", ClientId, PackageId, Application, TaxYear, Tin);
        }
    }
}
