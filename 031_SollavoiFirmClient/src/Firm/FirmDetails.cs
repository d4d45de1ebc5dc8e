/*
 * Carries the firm's name, postal address, email address and FederalEIN value as returned by the
 * firm endpoint.
 */
namespace Sollavo.iFirm.Client.Firm
{
    public class FirmDetails
    {
        public string FirmName { get; set; }

        public string FirmAddress { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string PostCode { get; set; }

        public string EmailAddress { get; set; }

        public string FederalEIN { get; set; }
    }
}
