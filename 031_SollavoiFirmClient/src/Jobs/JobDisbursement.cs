/*
 * A disbursement posted to and returned by the disbursement endpoint. Serialization leaves out a
 * blank Code and a null Id, so a new entry is sent without them.
 */
namespace Sollavo.iFirm.Client.Jobs
{
    using Newtonsoft.Json;
    using System;

    public class JobDisbursement
    {
        /// <summary>
        /// The ShouldSerialize method will be consulted by Json.NET to determine whether 
        /// or not to serialize this property.
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeCode()
        {
            // Whitespace-only text counts as blank, so the default empty Code is never serialized.
            return !string.IsNullOrWhiteSpace(Code);
        }

        public decimal Amount { get; set; }

        public string Code { get; set; }

        public DateTime Date { get; set; }

        public string Description { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? Id { get; set; }

        public JobDisbursement()
        {
            Id = null;
            Date = DateTime.MinValue;
            Code = string.Empty;
            Description = string.Empty;
            Amount = decimal.Zero;
        }

        /// <summary>
        /// Id stays null and Code stays empty, so both are omitted when the disbursement is posted.
        /// </summary>
        public JobDisbursement(DateTime date, string description, decimal amount)
        {
            Date = date;
            Description = description;
            Amount = amount;
            Id = null;
            Code = string.Empty;
        }
    }
}
