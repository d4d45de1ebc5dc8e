/*
 * Describes one agency, its name, its id and the return kinds it supports, as deserialized from
 * the state capabilities XML, and looks a kind up by name.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace FenteDor.Diagnostics.Tax
{
    public class StateProperties
    {
        private string _name;
        private string _agencyId;
        private Collection<ReturnKindData> _returnKinds = new Collection<ReturnKindData>();

        /// <summary>
        /// Serialized as a State element, not Name.
        /// </summary>
        [XmlElement("State")]
        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        public string AgencyId {
            get { return _agencyId; }
            set { _agencyId = value; }
        }

        [XmlElement("ReturnKind")]
        public Collection<ReturnKindData> ReturnKinds
        {
            get { return _returnKinds; }
            set { _returnKinds = value; }
        }

        /// <summary>
        /// Scans the kinds in order and returns the first whose name matches ordinally ignoring
        /// case, so "resident" finds "Resident"; returns null when none matches.
        /// </summary>
        public ReturnKindData GetReturnKind(string returnKind)
        {
            foreach (ReturnKindData returnInfo in ReturnKinds)
            {
                if (string.Compare(returnInfo.Name, returnKind, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return returnInfo;
                }
            }

            return null;
        }
    }
}
