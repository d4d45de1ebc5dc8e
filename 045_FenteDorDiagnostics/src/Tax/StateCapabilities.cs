/*
 * Loads the per-agency capabilities once, from an XML resource embedded in this assembly, and
 * serves them from a static dictionary keyed by agency id. The static constructor runs the load:
 * XmlSerializer turns the XML into a StateCapabilities instance, missing pattern form names are
 * filled in, and each StateProperties entry from its StateData is added to the lookup. The static
 * getters then answer from the lookup and return null for an unknown agency or return kind.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Reflection;

namespace FenteDor.Diagnostics.Tax
{
    [XmlRoot("StateCapabilities")]
    public sealed class StateCapabilities
    {
        /// <summary>
        /// Uses the default case-sensitive string comparer, unlike the case-insensitive return-kind
        /// match in StateProperties.
        /// </summary>
        private static readonly Dictionary<string, StateProperties> _propertyLookup = new Dictionary<string, StateProperties>();
        private Collection<StateProperties> _stateData = new Collection<StateProperties>();
        private static bool _loadingData;
        private static bool _dataLoaded;

        /// <summary>
        /// The two flags make a repeated or re-entrant call return at once, so the resource is read
        /// at most once.
        /// </summary>
        private static void LoadStateData()
        {
            if (_dataLoaded || _loadingData)
                return;

            _loadingData = true;

            Assembly assembly = typeof(StateCapabilities).Assembly;
            // The resource name is the type's full name plus ".xml", so renaming the class or
            // moving it to another namespace changes which resource is read.
            string resourceName = typeof(StateCapabilities).FullName + ".xml";

            // Setting XmlResolver to null stops the reader from resolving external references in
            // the document.
            using (Stream statePropertiesStream = assembly.GetManifestResourceStream(resourceName))
            using (XmlReader statePropertiesReader = new XmlTextReader(statePropertiesStream) { XmlResolver = null })
            {
                XmlSerializer serializer = new XmlSerializer(typeof(StateCapabilities));

                foreach ( StateProperties state in ( (StateCapabilities)serializer.Deserialize(statePropertiesReader) ).StateData )
                {
                    foreach (ReturnKindData returnKind in state.ReturnKinds)
                    {
                        // Example: with DefaultPatternFormNameFormat "0{0}EFILE", a federal agency
                        // gets "0EFILE" and an agency with id "NY" gets "0NYEFILE".
                        if ( string.IsNullOrEmpty(returnKind.PatternFormName)) {
                            if ( TaxUtilities.IsFederalAgency(state.AgencyId) ) {
                                returnKind.PatternFormName = string.Format(TaxDiagnosticGlobals.DefaultPatternFormNameFormat, string.Empty);
                            } else {
                                returnKind.PatternFormName = string.Format(TaxDiagnosticGlobals.DefaultPatternFormNameFormat, state.AgencyId);
                            }
                        }
                    }
                     
                    // Dictionary.Add throws on a repeated agency id, and inside the static
                    // constructor that surfaces as a TypeInitializationException.
                    _propertyLookup.Add(state.AgencyId, state);
                }
            }


            _loadingData = false;
            _dataLoaded = true;

        }

        static StateCapabilities()
        {
            LoadStateData();
        }

        [XmlElement("StateData")]
        public Collection<StateProperties> StateData
        {
            get { return _stateData; }
            set { _stateData = value; }
        }

        public static StateProperties GetStateProperties(string agencyId)
        {
            StateProperties properties = null;

            // A null agency id makes TryGetValue throw ArgumentNullException, while an unknown id
            // leaves properties null.
            _propertyLookup.TryGetValue(agencyId, out properties);

            return properties;
        }

        public static ReturnKindData GetReturnKindData(string agencyId, string agencyReturnKind)
        {
            StateProperties properties = GetStateProperties(agencyId);

            if ( properties == null )
                return null;

            return properties.GetReturnKind(agencyReturnKind);
        }
    }
}
