/*
 * Holds one flag per licensed module. Json.NET fills the flags by matching JSON property names,
 * and a flag missing from the JSON stays false.
 */
namespace Sollavo.iFirm.Client.Firm
{
    using Newtonsoft.Json;
    using System;

    [Serializable]
    [JsonObject]
    public class ModuleLicenseDetails
    {
        public bool Apm { get; set; }

        public bool Inet { get; set; }

        public bool Kpi { get; set; }

        public bool Ledger { get; set; }

        public bool Tax { get; set; }

        public bool CgtReporter { get; set; }

        public bool Web { get; set; }

        public bool ClientPortal { get; set; }
    }
}
