/*
 * Holds the names and ids of a return's primary person and an optional secondary person, as
 * settable properties. ToPersonManifest copies them into the serializable manifest type: the
 * primary fields go to FirstName, LastName, MI and PersonID, and the secondary fields go to the
 * same names with a "2" suffix. Only the secondary TIN has a manifest field, SSNEIN2; there is no
 * primary TIN property. Any values left unset reach the manifest as null.
 */
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
    public class Person
    {
        private string _primaryId;
        private string _primaryFirstName;
        private string _primaryMiddleInitial;
        private string _primaryLastName;

        private string _secondaryId;
        private string _secondaryFirstName;
        private string _secondaryMiddleInitial;
        private string _secondaryLastName;
        private string _secondaryTin;
        
        public string PrimaryId { get { return _primaryId; } set { this._primaryId = value; } }
        public string PrimaryFirstName {get { return _primaryFirstName; } set{ this._primaryFirstName = value; }}
        public string PrimaryMiddleInitial { get { return _primaryMiddleInitial; } set { this._primaryMiddleInitial = value; } }
        public string PrimaryLastName { get { return _primaryLastName; } set { this._primaryLastName = value; } }

        public string SecondaryId { get { return _secondaryId; } set { this._secondaryId = value; } }
        public string SecondaryFirstName { get { return _secondaryFirstName; } set { this._secondaryFirstName = value; } }
        public string SecondaryMiddleInitial { get { return _secondaryMiddleInitial; } set { this._secondaryMiddleInitial = value; } }
        public string SecondaryLastName { get { return _secondaryLastName; } set { this._secondaryLastName = value; } }
        public string SecondaryTin { get { return _secondaryTin; } set { this._secondaryTin = value; } }

        public Person()
        {
        }

        internal TransmissionManifestReturnBundleEFilePersons ToPersonManifest()
        {
            return new TransmissionManifestReturnBundleEFilePersons()
            {
                FirstName = this.PrimaryFirstName,
                LastName = this.PrimaryLastName,
                MI = this.PrimaryMiddleInitial,
                PersonID = this.PrimaryId,
                FirstName2 = this.SecondaryFirstName,
                LastName2 = this.SecondaryLastName,
                MI2 = this.SecondaryMiddleInitial,
                PersonID2 = this.SecondaryId,
                SSNEIN2 = this.SecondaryTin
            };
        }
    }
}
