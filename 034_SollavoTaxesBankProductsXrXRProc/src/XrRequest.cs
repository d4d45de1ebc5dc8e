/*
 * Holds the data posted to the XR service: transaction and client details, firm and software
 * identity, fee, refund and income amounts, and taxpayer, spouse and preparer details. XRPost
 * serializes it with PostAsJsonAsync, so the property names as they stand become the wire field
 * names, and renaming one changes what the service receives.
 */
using System;

namespace Sollavo.Taxes.BankProducts.Xr.XRProcessor
{
    public class XrRequest
    {
        /// <summary>
        /// After a Valid response, XRPost writes this value into entry GUID of form 0RBRAL, so the
        /// id stored with the return matches the one sent.
        /// </summary>
        public Guid tx_id { get; set; }
        public String client_ip { get; set; }
        public DateTime current_datetime { get; set; }
        /// <summary>
        /// A plain string sent alongside current_datetime; nothing in the type ties the two
        /// together, so whoever fills them must keep them consistent.
        /// </summary>
        public String utc_offset { get; set; }



        //Firm Information
        public String taxrtn_efin { get; set; }
        public String rtnset_cname { get; set; }
        public String rtnset_rtnsetid { get; set; }
        public String rtnset_swversion { get; set; }
        public String bankapp_version { get; set; }
        public String rtnset_osversion { get; set; }
        public String transmission_type { get; set; }
        public String rtnset_tin { get; set; }


        /// <summary>
        /// Money amounts are decimal, so cents stay exact instead of picking up binary
        /// floating-point rounding.
        /// </summary>
        public decimal taxrtnf_prepfees { get; set; }
        public decimal taxrtnf_refund { get; set; }
        public String xr_selected { get; set; }
        public String xr_admin { get; set; }
        public String xr_mail { get; set; }
        public String xr_referid { get; set; }
        public String xr_prepid { get; set; }
        public String xr_opt1 { get; set; }
        public String xr_opt2 { get; set; }
        public String xr_opt3 { get; set; }
        public String xr_opt4 { get; set; }
        public String bankapp_cell { get; set; }
        public String bankapp_email { get; set; }
        public String bankapp_idtype { get; set; }
        public String bankapp_idnumber { get; set; }
        public String bankapp_idstate { get; set; }
        /// <summary>
        /// A non-nullable date, so a missing birth date is sent as 1800-01-01.
        /// </summary>
        public DateTime bankapp_dob { get; set; }
        public decimal irs_agi { get; set; }
        public decimal irs_taxableincome { get; set; }
        /// <summary>
        /// Counts are Int32 and default to 0 when unset, which the service receives as a real zero.
        /// </summary>
        public Int32 irs_schedulecnum { get; set; }
        public decimal irs_cl1gross { get; set; }
        public decimal irs_cl31net { get; set; }
        public Int32 num_states { get; set; }
        public decimal total_state_refnd { get; set; }
        public String indret_filstatus { get; set; }
        public Int32 indret_depcount { get; set; }
        public decimal indretf_eic { get; set; }



        //Firm Address Data
        public String rtnset_address { get; set; }
        public String rtnset_coaddress { get; set; }
        public String rtnset_city { get; set; }
        public String rtnset_state { get; set; }
        public String rtnset_zip { get; set; }
        /// <summary>
        /// DateTime is a value type, so an unset date here and in the other DateTime fields is
        /// DateTime.MinValue (0001-01-01), not null.
        /// </summary>
        public DateTime rtnset_lastchange { get; set; }

        
        //Primary Taxpayer Information
        public String primary_firstname { get; set; }
        public String primary_lastname { get; set; }
        public String primary_mi { get; set; }
        public String primary_homephone { get; set; }
        public DateTime primary_dob { get; set; }
        public String primary_eaddress { get; set; }
        public String primary_othrphone { get; set; }

        //Spouse Information
        public String spouse_ssn { get; set; }
        public String spouse_firstname { get; set; }
        public String spouse_lastname { get; set; }
        public String spouse_mi { get; set; }

        public String spouse_homephone { get; set; }
        public DateTime spouse_dob { get; set; }
        public String spouse_eaddress { get; set; }
        public String spouse_othrphone { get; set; }


        //Preparer Information
        public String prep_prep_firstname { get; set; }
        public String prep_prep_lastname { get; set; }
        public String prep_prep_mi { get; set; }
        /// <summary>
        /// The preparer name fields keep the doubled prep_prep_ prefix, and since it is part of the
        /// wire name, the prefix must stay as it is.
        /// </summary>
        public String prep_ptin { get; set; }
    
    }
}
