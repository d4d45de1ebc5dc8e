using System;
using System.Runtime.InteropServices;
using Sollavo.Aldeno.Core.DataModel;
using TranmissionManifestReturnBundleEFilePiggybackState = WebServiceComms.TransmissionManifestReturnBundleEFilePiggybackState;

namespace Sollavo.Aldeno.Comm.Transmission
{
    /// <summary>
    /// Piggyback state information for the associated ReturnBundle
    /// </summary>
    [Guid("a8f80700-6300-474e-8952-ca0ea6de78b1")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class PiggybackState
    {
        private string clientEfileId;
        private Jurisdiction jurisdiction;

        /// <summary>
        /// The client E-file Id
        /// </summary>
        public string ClientEfileId
        {
            get { return clientEfileId; }
        }

        /// <summary>
        /// The jurisdiction this piggyback state is for
        /// </summary>
        public Jurisdiction Jurisdiction
        {
            get { return jurisdiction; }
        }

        /// <summary>
        /// Constructor for PiggybackState
        /// </summary>
        /// <param name="clientEfileIdField">The client E-File Id </param>
        /// <param name="jurisdictionField">The piggyback jurisdiction</param>
        public PiggybackState(string clientEfileIdField, Jurisdiction jurisdictionField)
        {
            // Both values are set only here and are exposed read-only, so the state cannot change
            // after construction.
            clientEfileId = clientEfileIdField;
            jurisdiction = jurisdictionField;
        }

        /// <summary>
        /// Builds the manifest entry for this piggyback state. The Jurisdiction property is
        /// dereferenced here, so a state built with a null jurisdiction throws when the manifest is
        /// written.
        /// </summary>
        internal TranmissionManifestReturnBundleEFilePiggybackState ToPiggybackManifest()
        {
            return new TranmissionManifestReturnBundleEFilePiggybackState()
            {
                ClientEfileId = ClientEfileId,
                Jurisdiction = Jurisdiction.AldenoType
            };
        }
    }
}
