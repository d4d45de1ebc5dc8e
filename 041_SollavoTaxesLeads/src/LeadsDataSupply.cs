/*
 * Holds the output fields of a return for electronic filing. Scalar values are set directly. The
 * three state lists and the device list start out null and are created on the first accepted Add
 * call. Each state list has its own cap from Settings. Input that is null or empty, or arrives
 * after the cap is reached, is dropped without an error. The producers serialize this object as
 * the provider's data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Leads
{
    /// <summary>
    /// Defines fields that are captured as an output from a calculator and are used to submit tax returns electronically.
    /// </summary>
    [ComVisible(true)]
    [Guid("7A652453-38AC-4D91-BA0E-B59579F3EE49")]
    [ClassInterface(ClassInterfaceType.None)]
    public class LeadsDataSupply : ILeadsDataSupply
    {
        /// <inheritdoc />
        public string LEADSDataSupplySchemaVer { get; set; }

        /// <inheritdoc />
        public int taxProduct { get; set; }

        /// <inheritdoc />
        public string clientID { get; set; }

        /// <inheritdoc />
        public string ClientReturnID { get; set; }

        /// <inheritdoc />
        public string ClientEfileID { get; set; }

        /// <inheritdoc />
        public int TaxProductYear { get; set; }

        /// <inheritdoc />
        public string SubmissionID { get; set; }

        /// <summary>
        /// Stays null until an Add call accepts a value, so readers must allow for null; the same
        /// holds for the other lists.
        /// </summary>
        public List<string> ResidentStates { get; set; }

        public List<string> NonResidentStates { get; set; }

        public List<string> PartYearStates { get; set; }

        public List<IDeviceInfoInstance> DevicesInfo { get; set; }

        /// <inheritdoc />
        public void AddFullYearResidentState(string stateAbbreviation)
        {
            // Returns before the list is created, so only empty input leaves ResidentStates null.
            if (string.IsNullOrEmpty(stateAbbreviation)) return;
            if (ResidentStates == null) ResidentStates = new List<string>();

            // Adds beyond the configured maximum are dropped silently, and duplicates are not
            // checked. For example, with a limit of 1, a second call leaves Count at 1, and
            // repeating the same abbreviation still uses up a slot.
            if (ResidentStates.Count < Settings.Default.MaxAllowedResidentStates)
                ResidentStates.Add(stateAbbreviation);
        }

        /// <inheritdoc />
        public void AddPartYearResidentState(string stateAbbreviation)
        {
            if (string.IsNullOrEmpty(stateAbbreviation)) return;
            if (PartYearStates == null) PartYearStates = new List<string>();

            // Capped by its own setting, separate from the full-year limit.
            if (PartYearStates.Count < Settings.Default.MaxAllowedPartYearResidentStates)
                PartYearStates.Add(stateAbbreviation);
        }

        /// <inheritdoc />
        public void AddNonResidentState(string stateAbbreviation)
        {
            if (string.IsNullOrEmpty(stateAbbreviation)) return;
            if (NonResidentStates == null) NonResidentStates = new List<string>();

            // Capped by the non-resident setting; the lists are independent, so one state can
            // appear in more than one list.
            if (NonResidentStates.Count < Settings.Default.MaxAllowedNonResidentStates)
                NonResidentStates.Add(stateAbbreviation);
        }

        /// <inheritdoc />
        public void AddDeviceInfoInstance(IDeviceInfoInstance dii)
        {
            // Null devices are ignored. Unlike the state lists, the device list has no cap.
            if (dii == null) return;

            if (DevicesInfo == null) DevicesInfo = new List<IDeviceInfoInstance>();
            DevicesInfo.Add(dii);
        }
    }
}
