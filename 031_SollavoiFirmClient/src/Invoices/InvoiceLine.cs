namespace Sollavo.iFirm.Client.Invoices
{
    ///<summary>
    ///One charge of an invoice: what it is for and its amount in dollars and cents.
    ///</summary>
    public class InvoiceLine
    {
        public string Description { get; set; }

        public decimal Amount { get; set; }
    }
}
