namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// One income item: its IncomeType number, amount, tax withheld, payer ID and the number of
    /// the return's form it came from.
    /// </summary>
    public class Income
    {
        public int Type { get; set; }
        public decimal Amount { get; set; }
        public decimal Tax { get; set; }
        public string TaxId { get; set; }
        public string formNum { get; set; }
    }
}
