/*
 * Declares the flat set of read/write properties that make up one XR request, grouped by prefix
 * (rtnset, taxrtn, indret, irs, prep, primary, spouse, bankapp, xr). Text is held as strings,
 * amounts as decimal, counts as int, dates as DateTime, plus a Guid id. The interface holds no
 * logic. XRDataStringBuilder sets properties of these same names on an XrRequest from the trimmed,
 * config-driven form values it reads.
 */
using System;

namespace Sollavo.Taxes.BankProducts.Xr.XRProcessor
{
    public interface IXrRequest
    {
        System.DateTime current_datetime { get; set; }
        /// <summary>
        /// Holds whole offset hours as text, not a TimeSpan. XRDataStringBuilder writes, for
        /// example, "05" for a -5 hour offset.
        /// </summary>
        string utc_offset { get; set; }

        // Group RETURN_SETUP
        string rtnset_rtnsetid { get; set; }
        /// <summary>
        /// XRDataStringBuilder sets this and the birth-date properties to a year-1800 sentinel when
        /// the source text is blank.
        /// </summary>
        System.DateTime rtnset_lastchange { get; set; }
        string rtnset_tin { get; set; }
        string rtnset_cname { get; set; }
        string rtnset_swversion { get; set; }
        string rtnset_osversion { get; set; }
        string rtnset_address { get; set; }
        string rtnset_coaddress { get; set; }
        string rtnset_city { get; set; }
        string rtnset_state { get; set; }
        string rtnset_zip { get; set; }

        // Group TAX_RETURN
        string taxrtn_efin { get; set; }

        // Group CLIENT_INFO
        string client_ip { get; set; }

        // Group BANK_APP
        string bankapp_version { get; set; }

        // Group INDIV_RETURN
        string indret_filstatus { get; set; }
        int indret_depcount { get; set; }
        decimal indretf_eic { get; set; }

        // Group IRS
        decimal irs_agi { get; set; }
        decimal irs_taxableincome { get; set; }

        // Group TAX_RETURN_FIELDS
        decimal taxrtnf_prepfees { get; set; }
        decimal taxrtnf_refund { get; set; }

        // Group PREPARER
        string prep_prep_firstname { get; set; }
        string prep_prep_lastname { get; set; }
        string prep_prep_mi { get; set; }
        string prep_ptin { get; set; }

        // Group PRIMARY
        string primary_firstname { get; set; }
        string primary_lastname { get; set; }
        string primary_mi { get; set; }
        string primary_homephone { get; set; }
        System.DateTime primary_dob { get; set; }
        string primary_eaddress { get; set; }
        string primary_othrphone { get; set; }

        // Group BANK_APP
        System.DateTime bankapp_dob { get; set; }
        string bankapp_cell { get; set; }
        string bankapp_email { get; set; }

        // Group SPOUSE
        string spouse_ssn { get; set; }
        string spouse_firstname { get; set; }
        string spouse_lastname { get; set; }
        string spouse_mi { get; set; }
        string spouse_homephone { get; set; }
        System.DateTime spouse_dob { get; set; }
        string spouse_eaddress { get; set; }
        string spouse_othrphone { get; set; }
        /// <summary>
        /// XRDataStringBuilder sets this to "FED", or to "FED," followed by the STABBR text when
        /// that text is present.
        /// </summary>
        string transmission_type { get; set; }

        string xr_selected { get; set; }
        string xr_admin { get; set; }
        string xr_mail { get; set; }
        string xr_referid { get; set; }
        string xr_prepid { get; set; }
        string xr_opt1 { get; set; }
        string xr_opt2 { get; set; }
        string xr_opt3 { get; set; }
        string xr_opt4 { get; set; }
        string bankapp_idtype { get; set; }
        string bankapp_idnumber { get; set; }
        string bankapp_idstate { get; set; }
        /// <summary>
        /// Counts and amounts here are 0 when their source text is blank.
        /// </summary>
        int irs_schedulecnum { get; set; }
        decimal irs_cl1gross { get; set; }
        decimal irs_cl31net { get; set; }
        int num_states { get; set; }
        decimal total_state_refnd { get; set; }
        /// <summary>
        /// XRDataStringBuilder assigns a new Guid on every build, even for identical input.
        /// </summary>
        System.Guid tx_id { get; set; }
    }
}
