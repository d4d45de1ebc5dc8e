namespace FenteDor.Diagnostics.Tax
{
    /// Used to identify whether an agency is of type Bank, and if so, which bank it is.
    public enum BankType
    {
        /// Agency is not of type Bank.
        None = 0,

        /// Chase agency.
        Chase = 1,

        /// HSBC agency.
        HSBC = 2,

        /// Liberty agency.
        Liberty = 3,

        /// Republic agency.
        Republic = 4,

        /// Santa Barbara agency.
        SantaBarbara = 5,

        /// River City agency.
        RiverCity = 6,

        /// Refund Advantage agency.
        RefundAdvantage = 7,

        /// Ezfile (Advent) agency.
        Advent = 8,

        /// Three Fund agency.
        ThreeFund = 9,

        /// EPS agency.
        EPS = 10,

        /// Fee Collect (App 8717) agency.
        FeeCollect = 11,

        /// PayLater (App 8718) agency.
        PayLater = 12,

        /// PayDash (App 8943) agency.
        PayDash = 13,
    }
}
