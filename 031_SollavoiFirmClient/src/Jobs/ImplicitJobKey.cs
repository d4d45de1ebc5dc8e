/*
 * Identifies a job by tax identifier, period end and return type, and renders these as the query
 * string that the job endpoints receive.
 */
namespace Sollavo.iFirm.Client.Jobs
{
    using System;

    public class ImplicitJobKey
    {
        public ImplicitJobKey()
        {
            Tin = string.Empty;
            PeriodEndDate = DateTime.MinValue;
            TaxReturnTypeId = 0;
        }

        /// <summary>
        /// Dashes are stripped only here; a value set later through Tin is used as given.
        /// </summary>
        public ImplicitJobKey(string tin, DateTime periodEndDate, int taxReturnTypeId)
        {
            Tin = tin.Replace("-", "");
            PeriodEndDate = periodEndDate;
            TaxReturnTypeId = taxReturnTypeId;
        }

        public string Tin { get; set; }

        public DateTime PeriodEndDate { get; set; }

        public int TaxReturnTypeId { get; set; }

        public override string ToString()
        {
            // For example, tin "12-3456789" with type 5 renders as
            // tin=123456789&periodEndDate=<yyyy-MM-dd>&taxReturnType=5.
            return $"tin={Tin}&periodEndDate={PeriodEndDate:yyyy-MM-dd}&taxReturnType={TaxReturnTypeId}";
        }
    }
}
