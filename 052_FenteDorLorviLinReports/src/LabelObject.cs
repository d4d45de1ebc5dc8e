namespace FenteDor.LorviLin.Reports
{
    /// <summary>
    /// One stored mailing label. Serialized as the first record of the label spool file; the
    /// members stand in the order that storeButton_Click adds spool rows in.
    /// </summary>
    public class LabelObject
    {
        public string Tin;
        public string PrimaryFirstName;
        public string PrimaryLastName;
        public string SpouseFirstName;
        public string SpouseLastName;
        public string CompanyName;
        public string Address;
        public string CareOfAddress;
        public string State;
        public string City;
        public string Zip;
        public string WorkPhone;
        public string PackageID;
        public string ForeignCountry;
        public string ForeignState;
    }
}
