/*
 * Holds a filer's mailing address and phone numbers and writes them out as data lines. The
 * parameterless constructor fills the strings from the loaded form document through
 * InterviewVariables.nav. The path constructor hands a file in the given directory to XMLBean. The
 * properties let interview screens change the values. generateJ writes either the domestic or the
 * foreign address group, writes the other group with empty values, and then writes the phone
 * lines. The filing status and the foreign-address switch are not read from the document, so they
 * stay 0 and false until set through their properties.
 */
namespace FenteDor.LorviLin.Interview.Logic
{
    public class Address : XMLBean
    {
        public const string FILE_NAME = "Address.xml";

        /// <summary>
        /// Compared in generateJ with the MFS value of FilingStatus.FilingStatusEnum to decide
        /// whether the spouse phone lines are written.
        /// </summary>
        private int filingStatus;
        private string address;
        private string zipCode;
        private string city;
        private string state;
        private string daytimePhoneNumber;
        private string eveningPhoneNumber;
        private string spouseDaytimePhoneNumber;
        private string spouseEveningPhoneNumber;
        private string foreignStreetAddress;
        private string cityStateZipProvince;
        private string country;
        /// <summary>
        /// Chooses which address group generateJ writes; the other group's codes are written with
        /// empty values.
        /// </summary>
        private bool useForeignAddress;

        public Address(string pDirectoryName) : base(System.IO.Path.Combine(pDirectoryName, FILE_NAME)) { }

        public Address() : base()
        {
            // With no document loaded, the constructor returns at once and every string field
            // stays null.
            if (InterviewVariables.dataDocument == null)
            {
                return;
            }

            // Every entry is read from the one main sheet whose path comes from the application
            // settings. Each named entry must exist under that sheet, because ReadEntry uses the
            // found node directly.
            string mainSheet = FenteDor.LorviLin.Interview.Properties.Settings.Default.FormMainSheetPath;
            address = ReadEntry(mainSheet, "EntryUSADDR");
            zipCode = ReadEntry(mainSheet, "EntryZIPCODE");
            city = ReadEntry(mainSheet, "EntryCITY");
            state = ReadEntry(mainSheet, "EntrySTATE");
            daytimePhoneNumber = ReadEntry(mainSheet, "EntryPHONE2");
            eveningPhoneNumber = ReadEntry(mainSheet, "EntryPHONE");
            spouseDaytimePhoneNumber = ReadEntry(mainSheet, "EntrySPHONE2");
            spouseEveningPhoneNumber = ReadEntry(mainSheet, "EntrySPHONE");
            foreignStreetAddress = ReadEntry(mainSheet, "EntryFORADDR");
            cityStateZipProvince = ReadEntry(mainSheet, "EntryFORCSZIP");
            country = ReadEntry(mainSheet, "EntryCOUNTRY");
        }

        private static string ReadEntry(string sheetPath, string entryName)
        {
            // Builds a path such as the sheet path plus "/EntryCITY" and returns the node's inner
            // XML, so any child markup comes back as part of the text.
            return InterviewVariables.nav.SelectSingleNode(sheetPath + "/" + entryName).InnerXml;
        }

        public int FFilingStatus
        {
            get { return filingStatus; }
            set { filingStatus = value; }
        }

        public string TaxpayerAddress
        {
            get { return address; }
            set { address = value; }
        }

        public string ZipCode
        {
            get { return zipCode; }
            set { zipCode = value; }
        }

        public string City
        {
            get { return city; }
            set { city = value; }
        }

        public string State
        {
            get { return state; }
            set { state = value; }
        }

        public string DaytimePhoneNumber
        {
            get { return daytimePhoneNumber; }
            set { daytimePhoneNumber = value; }
        }

        public string EveningPhoneNumber
        {
            get { return eveningPhoneNumber; }
            set { eveningPhoneNumber = value; }
        }

        public string SpouseDaytimePhoneNumber
        {
            get { return spouseDaytimePhoneNumber; }
            set { spouseDaytimePhoneNumber = value; }
        }

        public string SpouseEveningPhoneNumber
        {
            get { return spouseEveningPhoneNumber; }
            set { spouseEveningPhoneNumber = value; }
        }

        public string ForeignStreetAddress
        {
            get { return foreignStreetAddress; }
            set { foreignStreetAddress = value; }
        }

        public string CityStateZipProvince
        {
            get { return cityStateZipProvince; }
            set { cityStateZipProvince = value; }
        }

        public string Country
        {
            get { return country; }
            set { country = value; }
        }

        public bool UseForeignAddress
        {
            get { return useForeignAddress; }
            set { useForeignAddress = value; }
        }

        public override void generateJ(System.Text.StringBuilder jText)
        {
            // In the foreign branch, a foreign field is written only when it holds text. The four
            // domestic codes 19 to 22 are always written with empty values.
            if (useForeignAddress)
            {
                if (!string.IsNullOrEmpty(ForeignStreetAddress))
                {
                    createDataLine(jText, 21, 1, 6, 0, 0, strip(ForeignStreetAddress, ""));
                }
                if (!string.IsNullOrEmpty(CityStateZipProvince))
                {
                    createDataLine(jText, 21, 1, 190, 0, 0, strip(CityStateZipProvince, ""));
                }
                if (!string.IsNullOrEmpty(Country))
                {
                    createDataLine(jText, 21, 1, 2, 0, 0, truncate(Country, 22));
                }
                createDataLine(jText, 21, 1, 19, 0, 0, string.Empty);
                createDataLine(jText, 21, 1, 20, 0, 0, string.Empty);
                createDataLine(jText, 21, 1, 21, 0, 0, string.Empty);
                createDataLine(jText, 21, 1, 22, 0, 0, string.Empty);
            }
            else
            {
                // In the domestic branch, street and city go through truncate with limits of 35
                // and 22. State and ZIP are written as they are, even when null.
                createDataLine(jText, 21, 1, 19, 0, 0, truncate(TaxpayerAddress, 35));
                createDataLine(jText, 21, 1, 20, 0, 0, truncate(City, 22));
                createDataLine(jText, 21, 1, 21, 0, 0, State);
                createDataLine(jText, 21, 1, 22, 0, 0, ZipCode);
                // Clearing the foreign properties changes this object, so reading them after
                // generateJ gives empty strings. The foreign codes, including 247 to 250, are then
                // written empty.
                ForeignStreetAddress = string.Empty;
                CityStateZipProvince = string.Empty;
                Country = string.Empty;
                createDataLine(jText, 21, 1, 6, 0, 0, string.Empty);
                createDataLine(jText, 21, 1, 190, 0, 0, string.Empty);
                createDataLine(jText, 21, 1, 2, 0, 0, string.Empty);
                createDataLine(jText, 21, 1, 247, 0, 0, string.Empty);
                createDataLine(jText, 21, 1, 248, 0, 0, string.Empty);
                createDataLine(jText, 21, 1, 249, 0, 0, string.Empty);
                createDataLine(jText, 21, 1, 250, 0, 0, string.Empty);
            }
            // Both taxpayer phone lines are written for either address group.
            createDataLine(jText, 21, 1, 84, 0, 0, DaytimePhoneNumber);
            createDataLine(jText, 21, 1, 80, 0, 0, EveningPhoneNumber);
            // Spouse phone lines are added only when the filing status equals the MFS value; for
            // any other status they are left out.
            if (FFilingStatus == (int)FilingStatus.FilingStatusEnum.MFS)
            {
                createDataLine(jText, 21, 1, 3, 0, 0, SpouseDaytimePhoneNumber);
                createDataLine(jText, 21, 1, 4, 0, 0, SpouseEveningPhoneNumber);
            }
        }
    }
}
