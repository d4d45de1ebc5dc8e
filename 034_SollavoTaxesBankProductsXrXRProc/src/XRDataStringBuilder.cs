/*
 * Turns a tax return's form fields into an XrRequest. Build walks every entry of the injected
 * IXRConfig and asks the IReturnBinderAdaptor for each field's type and value. It formats each
 * value as fixed-width text: strings space-padded right, integers and doubles zero-padded left,
 * booleans as resource strings. It stores each entry/text pair in binderDataSet. BuildXrDataObject
 * then looks those pairs up by FieldId, trims them and converts them into the request's strings,
 * numbers and dates. Build resets the shared list and request on every call, so nothing from one
 * call reaches the next.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sollavo.Taxes.BankProducts.Xr.XRProcessor
{
    public class XRDataStringBuilder
    {
        /// <summary>
        /// Holds one pair per config entry, in config order: the entry and the padded text read for
        /// it. Build fills it, and every lookup in BuildXrDataObject reads it.
        /// </summary>
        private readonly List<Tuple<XRConfigFieldEntry, string>> binderDataSet;
        private readonly IReturnBinderAdaptor binderAdaptor;
        private readonly IXRConfig configFile;

        /// <summary>
        /// Replaced at the start of each Build, and binderDataSet is cleared then, so every call
        /// returns a fresh request built from freshly read values.
        /// </summary>
        private XrRequest req;

        #region Constructor

        /// <summary>
        /// Both dependencies are required. The request and list created here are replaced or
        /// cleared by Build before they are used.
        /// </summary>
        public XRDataStringBuilder(IReturnBinderAdaptor binderAdaptor, IXRConfig configFile)
        {
            if (binderAdaptor == null)
            {
                throw new ArgumentNullException("IReturnBinderAdaptor");
            }

            if (configFile == null)
            {
                throw new ArgumentNullException("XR config file");
            }

            this.req = new XrRequest();
            this.binderDataSet = new List<Tuple<XRConfigFieldEntry, string>>();
            this.binderAdaptor = binderAdaptor;
            this.configFile = configFile;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Method for building the request to be sent to XR server
        /// </summary>
        /// <returns></returns>
        public XrRequest Build()
        {
            // Clearing first matters because List.Find returns the first match. Pairs left from an
            // earlier Build would otherwise be found ahead of the fresh ones.
            this.binderDataSet.Clear();
            this.req = new XrRequest();

            // for each Node configured with an entry in the XML config file
            foreach (XRConfigFieldEntry entry in this.configFile.Entries)
            {
                // initial value
                string entryValue = string.Empty;

                // load from binder or fill the blank
                this.GetFieldEntryValue(entry, out entryValue);

                // tuple with the values
                this.binderDataSet.Add(new Tuple<XRConfigFieldEntry, string>(entry, entryValue));
            }

            // Build Xr request object
            this.BuildXrDataObject();

            return this.req;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Reads one entry's value, formatted for its type. A type outside the four handled cases
        /// leaves the empty string. Any exception from the binder or a formatter is swallowed and
        /// replaced by FillEmptyField's blank of the right width, and false is returned. Build
        /// ignores that result, so a failed read shows up only as a blank or zero-filled value.
        /// </summary>
        private bool GetFieldEntryValue(IXRConfigFieldEntry entry, out string value)
        {
            // This check sits outside the try, so a null entry propagates instead of being
            // blanked.
            if (entry == null)
            {
                throw new ArgumentNullException("IXRConfigFieldEntry entry");
            }

            value = string.Empty;

            try
            {
                switch (this.binderAdaptor.GetEntryValueType(entry.FormId, entry.FieldId))
                {
                    case EntryValueType.tString:

                        value = this.GetEntryAsString(entry);

                        break;

                    case EntryValueType.tInteger:

                        value = this.GetEntryAsInt(entry);

                        break;

                    case EntryValueType.tDouble:

                        value = this.GetEntryAsDouble(entry);

                        break;

                    case EntryValueType.tBool:

                        value = this.GetEntryAsBoolean(entry);

                        break;
                }

                return true;
            }
            catch
            {
                // Fill with empty value
                value = FillEmptyField(entry);
                return false;
            }
        }

        /// <summary>
        /// Creates an empty value matching the data type of the entry
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        private static string FillEmptyField(IXRConfigFieldEntry entry)
        {
            // With DataLength 4, fdtString gives four spaces; the Trim in BuildXrDataObject turns
            // those into empty text, so numeric and date fields there fall back to their defaults.
            // fdtNumeric gives "0000", which parses as 0.
            switch (entry.DataType)
            {
                case FieldDataType.fdtString:

                    return PadEmptyField(entry);

                case FieldDataType.fdtNumeric:

                    return ZeroFillEmptyField(entry);

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Creates an empty string
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        private static string PadEmptyField(IXRConfigFieldEntry entry)
        {
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }

            // DataLength 0 yields an empty string; a negative DataLength makes PadRight throw,
            // which GetFieldEntryValue does not catch because this runs inside its catch block.
            return string.Empty.PadRight(entry.DataLength);
        }

        /// <summary>
        /// Creates an empty string with '0' characters
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        private static string ZeroFillEmptyField(IXRConfigFieldEntry entry)
        {
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }

            return string.Empty.PadLeft(entry.DataLength, '0');
        }

        /// <summary>
        /// Every FieldId looked up here must have a pair in binderDataSet. Find returns null when
        /// none matches, and reading Item2 then throws NullReferenceException out of Build.
        /// Matching ignores case and takes the first pair when a FieldId repeats. Numeric fields
        /// start at 0 and stay 0 when their trimmed text is empty. Non-empty text that Convert
        /// cannot parse throws FormatException, and nothing here catches it.
        /// </summary>
        private void BuildXrDataObject()
        {
            // These scratch strings are reused by all three date parses below.
            string Year = string.Empty;
            string Month = string.Empty;
            string Day = string.Empty;
            string Hour = string.Empty;
            string minute = string.Empty;
            string second = string.Empty;
            string dateText = string.Empty;

            // This sets utc_offset first; tx_id and current_datetime are set only at the end.
            AddDateTimeAndUtcOffsetToDataObject(ref req);

            req.rtnset_rtnsetid = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("RTNSETID", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.rtnset_tin = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("TPSSN", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.rtnset_cname = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("CNAME", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.rtnset_swversion = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("TWVER", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.rtnset_osversion = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("OSVER", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.rtnset_address = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("ADDRESS", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.rtnset_coaddress = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("NAME2", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.rtnset_city = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("CITY", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.rtnset_state = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("STATE", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.rtnset_zip = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("ZIPCODE", StringComparison.OrdinalIgnoreCase)).Item2.Trim();

            // LASTCHG must hold at least 14 characters laid out as yyyyMMddHHmmss, or Substring
            // throws. The pieces are rejoined as yyyy/MM/ddTHH:mm:ss and parsed by
            // Convert.ToDateTime under the current culture.
            string LastChgDate = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("LASTCHG", StringComparison.OrdinalIgnoreCase)).Item2.Trim();

            // Both missing text and space-padded blank text end here, because Trim has already
            // reduced padding to an empty string.
            if (string.IsNullOrEmpty(LastChgDate))
            {
                req.rtnset_lastchange = new DateTime(1800, 01, 01);
            }
            else
            {
                Year = LastChgDate.Substring(0, 4);
                Month = LastChgDate.Substring(4, 2);
                Day = LastChgDate.Substring(6, 2);
                Hour = LastChgDate.Substring(8, 2);
                minute = LastChgDate.Substring(10, 2);
                second = LastChgDate.Substring(12, 2);
                dateText = Year + '/' + Month + '/' + Day + 'T' + Hour + ':' + minute + ':' + second;

                req.rtnset_lastchange = Convert.ToDateTime(dateText);
            }

            req.taxrtn_efin = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("EFIN", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.client_ip = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("IPADDR", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.bankapp_version = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("BANKVER", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.indret_filstatus = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("STATUS", StringComparison.OrdinalIgnoreCase)).Item2.Trim();

            req.indret_depcount = 0;

            // Each numeric block finds its pair twice: once to test for empty text and once to
            // convert it. For example, DEPENDS read as integer 3 with DataLength 2 is stored as
            // "03" and converts back to 3.
            if (!string.IsNullOrEmpty(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("DEPENDS", StringComparison.OrdinalIgnoreCase)).Item2.Trim()))
            {
                req.indret_depcount = Convert.ToInt32(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("DEPENDS", StringComparison.OrdinalIgnoreCase)).Item2.Trim());
            }

            req.indretf_eic = 0;

            if (!string.IsNullOrEmpty(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("EICAMT", StringComparison.OrdinalIgnoreCase)).Item2.Trim()))
            {
                // Double-sourced text keeps its sign and zero padding, so "-00012.5" converts to
                // -12.5.
                req.indretf_eic = Convert.ToDecimal(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("EICAMT", StringComparison.OrdinalIgnoreCase)).Item2.Trim());
            }

            req.irs_agi = 0;
            req.irs_taxableincome = 0;
            req.taxrtnf_prepfees = 0;
            req.taxrtnf_refund = 0;

            if (!string.IsNullOrEmpty(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("AGI", StringComparison.OrdinalIgnoreCase)).Item2.Trim()))
            {
                req.irs_agi = Convert.ToDecimal(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("AGI", StringComparison.OrdinalIgnoreCase)).Item2.Trim());
            }

            if (!string.IsNullOrEmpty(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("TAXINC", StringComparison.OrdinalIgnoreCase)).Item2.Trim()))
            {
                req.irs_taxableincome = Convert.ToDecimal(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("TAXINC", StringComparison.OrdinalIgnoreCase)).Item2.Trim());
            }

            if (!string.IsNullOrEmpty(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("TAXFEE", StringComparison.OrdinalIgnoreCase)).Item2.Trim()))
            {
                req.taxrtnf_prepfees = Convert.ToDecimal(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("TAXFEE", StringComparison.OrdinalIgnoreCase)).Item2.Trim());
            }

            if (!string.IsNullOrEmpty(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("REFUND", StringComparison.OrdinalIgnoreCase)).Item2.Trim()))
            {
                req.taxrtnf_refund = Convert.ToDecimal(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("REFUND", StringComparison.OrdinalIgnoreCase)).Item2.Trim());
            }

            // Only the last name carries the PREPNAME text; the first name and middle initial are
            // always empty.
            req.prep_prep_firstname = string.Empty;
            req.prep_prep_lastname = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("PREPNAME", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.prep_prep_mi = string.Empty;
            req.prep_ptin = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("PTIN", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.primary_firstname = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("TPNAME", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.primary_lastname = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("LASTNAME", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.primary_mi = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("TPMI", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.primary_homephone = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("HPHONE", StringComparison.OrdinalIgnoreCase)).Item2.Trim();

            // As with SPDOB, a missing or padded-blank taxpayer birth date gives the sentinel date.
            string tpdob = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("TPDOB", StringComparison.OrdinalIgnoreCase)).Item2.Trim();

            // The same parsed birth date fills both primary_dob and bankapp_dob.
            if (string.IsNullOrEmpty(tpdob))
            {
                req.primary_dob = new DateTime(1800, 01, 01);
                req.bankapp_dob = new DateTime(1800, 01, 01);
            }
            else
            {
                // The text needs at least 8 characters in yyyyMMdd order. The parts are joined as
                // yyyy/MM/dd and parsed under the current culture.
                Year = tpdob.Substring(0, 4);
                Month = tpdob.Substring(4, 2);
                Day = tpdob.Substring(6, 2);
                dateText = Year + '/' + Month + '/' + Day;

                req.primary_dob = Convert.ToDateTime(dateText);
                req.bankapp_dob = Convert.ToDateTime(dateText);
            }

            // CELL and EMAIL each fill two properties, primary and bank-app, with the same text.
            req.primary_eaddress = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("EMAIL", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.primary_othrphone = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("CELL", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.bankapp_cell = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("CELL", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.bankapp_email = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("EMAIL", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.spouse_ssn = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("SPSSN", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.spouse_firstname = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("SPNAME", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.spouse_lastname = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("SPLAST", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.spouse_mi = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("SPMI", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.spouse_homephone = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("SPHONE", StringComparison.OrdinalIgnoreCase)).Item2.Trim();

            string spousedob = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("SPDOB", StringComparison.OrdinalIgnoreCase)).Item2.Trim();

            if (string.IsNullOrEmpty(spousedob))
            {
                req.spouse_dob = new DateTime(1800, 01, 01);
            }
            else
            {
                Year = spousedob.Substring(0, 4);
                Month = spousedob.Substring(4, 2);
                Day = spousedob.Substring(6, 2);
                dateText = Year + '/' + Month + '/' + Day;

                req.spouse_dob = Convert.ToDateTime(dateText);
            }

            req.spouse_eaddress = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("SPEMAIL", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.spouse_othrphone = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("SCELL", StringComparison.OrdinalIgnoreCase)).Item2.Trim();

            req.transmission_type = "FED";
            // An empty STABBR leaves the plain "FED"; otherwise its text is appended after a
            // comma.
            string stabbr = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("STABBR", StringComparison.OrdinalIgnoreCase)).Item2.Trim();

            if (!string.IsNullOrEmpty(stabbr))
            {
                req.transmission_type = req.transmission_type + ',' + stabbr;
            }

            req.xr_selected = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("XRCARD", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.xr_admin = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("CARDNO", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.xr_mail = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("MAILCARD", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.xr_referid = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("REFERID", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            // PTIN feeds xr_prepid as well as prep_ptin.
            req.xr_prepid = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("PTIN", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.xr_opt1 = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("OPTION1", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.xr_opt2 = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("OPTION2", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.xr_opt3 = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("OPTION3", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.xr_opt4 = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("OPTION4", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.bankapp_idtype = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("TPID-1A", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.bankapp_idnumber = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("TPID-1B", StringComparison.OrdinalIgnoreCase)).Item2.Trim();
            req.bankapp_idstate = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("TPID-1C", StringComparison.OrdinalIgnoreCase)).Item2.Trim();

            req.irs_schedulecnum = 0;

            if (!string.IsNullOrEmpty(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("NUMSCHC", StringComparison.OrdinalIgnoreCase)).Item2.Trim()))
            {
                req.irs_schedulecnum = Convert.ToInt32(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("NUMSCHC", StringComparison.OrdinalIgnoreCase)).Item2.Trim());
            }

            req.irs_cl1gross = 0;

            // Leading zeros are stripped, so an all-zero field such as "000000" leaves 0, and
            // "001500" becomes 1500. Convert.ToInt32 is used, so the text must be a whole number,
            // unlike SCHC-31 below, which uses Convert.ToDecimal.
            if (!string.IsNullOrEmpty(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("SCHC-1", StringComparison.OrdinalIgnoreCase)).Item2.Trim()))
            {
                string tempValue = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("SCHC-1", StringComparison.OrdinalIgnoreCase)).Item2.Trim();

                tempValue = tempValue.TrimStart('0');

                if (!string.IsNullOrEmpty(tempValue))
                {
                    req.irs_cl1gross = Convert.ToInt32(tempValue);
                }
            }

            req.irs_cl31net = 0;

            if (!string.IsNullOrEmpty(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("SCHC-31", StringComparison.OrdinalIgnoreCase)).Item2.Trim()))
            {
                string tempValue = this.binderDataSet.Find(t => t.Item1.FieldId.Equals("SCHC-31", StringComparison.OrdinalIgnoreCase)).Item2.Trim();

                tempValue = tempValue.TrimStart('0');

                if (!string.IsNullOrEmpty(tempValue))
                {
                    req.irs_cl31net = Convert.ToDecimal(tempValue);
                }
            }

            req.num_states = 0;

            if (!string.IsNullOrEmpty(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("NUMSTS", StringComparison.OrdinalIgnoreCase)).Item2.Trim()))
            {
                req.num_states = Convert.ToInt32(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("NUMSTS", StringComparison.OrdinalIgnoreCase)).Item2.Trim());
            }

            req.total_state_refnd = 0;

            if (!string.IsNullOrEmpty(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("STREF", StringComparison.OrdinalIgnoreCase)).Item2.Trim()))
            {
                req.total_state_refnd = Convert.ToDecimal(this.binderDataSet.Find(t => t.Item1.FieldId.Equals("STREF", StringComparison.OrdinalIgnoreCase)).Item2.Trim());
            }

            // tx_id is new on every Build. current_datetime is local time taken after all fields
            // are read.
            req.tx_id = Guid.NewGuid();
            req.current_datetime = DateTime.Now;
        }

        /// <summary>
        /// Adds the UTC offset formatted for XR to the data object.
        /// </summary>
        /// <param name="req">The data object which is going to be sent to XR</param>
        private static void AddDateTimeAndUtcOffsetToDataObject(ref XrRequest req)
        {
            var timeOffset = DateTimeOffset.Now;
            timeOffset.ToString(XRResources.XrDateTimeFormat, CultureInfo.CreateSpecificCulture(XRResources.CultureUS));

            // create utc offset value for UtcOffset
            var utcOffset = DateTimeOffset.Now.Offset.Hours.ToString().Replace("-", "0"); // get only offset hours
            // Only the whole-hour part of the local offset is used, so minutes are dropped. The
            // minus sign becomes '0': -5 gives "-5" and then "05". -10 gives "-10" and then "010",
            // which is over two characters, so its first character is removed to give "10".
            // Non-negative offsets keep their plain digits, so +3 gives "3".
            if (utcOffset.Length > 2)
            {
                // remove first chars. Hours with minus sign is longer, so we remove first character
                utcOffset = utcOffset.Remove(0, 1);
            }

            req.utc_offset = utcOffset;
        }

        /// <summary>
        /// Format is applied first, then every '-' is removed, then the text is right-padded with
        /// spaces to DataLength; longer text is not cut. For example, "12-34" with DataLength 6
        /// gives "1234  ". A null Format or a null binder value throws here, and GetFieldEntryValue
        /// blanks the field.
        /// </summary>
        private string GetEntryAsString(IXRConfigFieldEntry entry)
        {
            string entryValue = this.binderAdaptor.GetFormEntryValueAsString(entry.FormId, entry.FieldId);

            if (!entry.Format.Equals(string.Empty))
            {
                entryValue = FormatEntry(entry, entryValue);
            }

            //Remove Dashes
            entryValue = entryValue.Replace("-", "");

            //Pad Right
            entryValue = entryValue.PadRight(entry.DataLength);

            return entryValue;
        }
        /// <summary>
        /// Only formats beginning with yyyyMMdd are applied. The text is parsed with DateTime.Parse
        /// under the current culture and rewritten in that format, which gives the compact digit
        /// layout the date slicing in BuildXrDataObject reads. Unparseable text throws and ends as
        /// a blank field. Any other format returns the value unchanged.
        /// </summary>
        private static string FormatEntry(IXRConfigFieldEntry entry, string value)
        {
            if (!entry.Format.StartsWith("yyyyMMdd"))
                return value;

            return DateTime.Parse(value).ToString(entry.Format);
        }

        private string GetEntryAsInt(IXRConfigFieldEntry entry)
        {
            // D{DataLength} zero-pads to at least DataLength digits. For example, 42 with
            // DataLength 5 gives "00042", and -42 gives "-00042". Wider numbers are not cut.
            return (this.binderAdaptor.GetFormEntryValueAsInteger(entry.FormId, entry.FieldId).ToString(string.Format("D{0}", entry.DataLength)));
        }

        private string GetEntryAsDouble(IXRConfigFieldEntry entry)
        {
            // The double goes through its default ToString. Shorter text is zero-padded on the
            // left to DataLength, with any minus kept in front: -12.5 with DataLength 8 gives "-"
            // plus "12.5" padded to 7, which is "-00012.5".
            string entryValue = this.binderAdaptor.GetFormEntryValueAsDouble(entry.FormId, entry.FieldId).ToString();
            if (entryValue.Length < entry.DataLength)
            {
                if (entryValue.StartsWith("-"))
                {
                    entryValue = "-" + entryValue.Substring(1).PadLeft(entry.DataLength - 1, '0');
                }
                else
                {
                    entryValue = entryValue.PadLeft(entry.DataLength, '0');
                }
            }

            // When the text is still wider than DataLength and the binder's integer reading of the
            // same field is 0, the zero-padded integer form replaces it; for example, DataLength 3
            // gives "000". Wider text with a non-zero integer reading is returned unchanged.
            if (this.binderAdaptor.GetFormEntryValueAsInteger(entry.FormId, entry.FieldId) == 0 && entryValue.Length > entry.DataLength)
            {
                entryValue = this.GetEntryAsInt(entry);
            }

            return entryValue;
        }

        private string GetEntryAsBoolean(IXRConfigFieldEntry entry)
        {
            // A boolean becomes one of two XRResources strings, with no padding to DataLength.
            if (this.binderAdaptor.GetFormEntryValueAsBoolean(entry.FormId, entry.FieldId).Equals(false))
            {
                return XRResources.FalseFormattedBoolResult;
            }

            return XRResources.TrueFormattedBoolResult;
        }

        #endregion
    }
}
