/*
 * Holds the District of Columbia answers as plain properties on an XMLBean, with no generateJ of
 * its own, so the inherited one appends no J-file lines for it. Text answers start as empty
 * strings rather than null; the flags start false and the number starts at zero until a screen
 * sets them.
 */
namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The District of Columbia interview answers, as the DC screen sets and reads them.
    /// </summary>
    public class DCLogic : XMLBean
    {
        public string Address1 { get; set; } = string.Empty;
        public string Address2 { get; set; } = string.Empty;
        /// <summary>
        /// Amounts such as this and RentPaid are held as strings, so nothing here parses them or
        /// checks them as numbers.
        /// </summary>
        public string AmountRentSupplements { get; set; } = string.Empty;
        public string AptNo { get; set; } = string.Empty;
        public string City { get; set; } = string.Empty;
        public string DCRealtax { get; set; } = string.Empty;
        public bool DoYouWantToEfile { get; set; }
        public int HouseApartmentOrRoomingHouse { get; set; }
        public string LandlordName { get; set; } = string.Empty;
        public string LotNo { get; set; } = string.Empty;
        public string Phone { get; set; } = string.Empty;
        public bool RentOwnEntireYear { get; set; }
        public string RentPaid { get; set; } = string.Empty;
        public bool RentSupplements { get; set; }
        public string SquareNum { get; set; } = string.Empty;
        public string State { get; set; } = string.Empty;
        public bool Subsidized { get; set; }
        public string SuffixNo { get; set; } = string.Empty;
        public string ZipCode { get; set; } = string.Empty;
    }
}
