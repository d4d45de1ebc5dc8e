namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// Moving expenses: packing and moving, and travel.
    /// </summary>
    public class MovingExpenses : XMLBean
    {
        public const string FILE_NAME = "MovingExpenses.xml";

        public MovingExpenses(string pDirectoryName) : base(System.IO.Path.Combine(pDirectoryName, FILE_NAME)) { }

        public decimal MovingExpense { get; set; }
        public decimal TravelExpenses { get; set; }
    }
}
