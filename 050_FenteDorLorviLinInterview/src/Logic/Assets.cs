/*
 * Turns four yes/no asset answers into output lines: one data line for each selected asset, then
 * declaration lines that depend on which assets were chosen. This overload of createDataLine
 * returns a string, and the string is then appended to jText.
 */
namespace FenteDor.LorviLin.Interview.Logic
{
    public class Assets : XMLBean
    {
        public const string FILE_NAME = "Assets.xml";

        private bool stocks;
        private bool personalResidence;
        private bool rentalProperty;
        private bool landEquipment;

        public Assets(string pDirectoryName) : base(System.IO.Path.Combine(pDirectoryName, FILE_NAME)) { }
        public Assets() : base() { }

        public bool Stocks
        {
            get { return stocks; }
            set { stocks = value; }
        }

        public bool PersonalResidence
        {
            get { return personalResidence; }
            set { personalResidence = value; }
        }

        public bool RentalProperty
        {
            get { return rentalProperty; }
            set { rentalProperty = value; }
        }

        public bool LandAndEquipment
        {
            get { return landEquipment; }
            set { landEquipment = value; }
        }

        public override void generateJ(System.Text.StringBuilder jText)
        {
            if (Stocks)
            {
                jText.AppendLine(createDataLine(69, 1, 30, 0, 0, "1"));
            }
            if (PersonalResidence)
            {
                jText.AppendLine(createDataLine(69, 1, 31, 0, 0, "1"));
            }
            if (RentalProperty)
            {
                jText.AppendLine(createDataLine(69, 1, 32, 0, 0, "1"));
            }
            if (LandAndEquipment)
            {
                jText.AppendLine(createDataLine(69, 1, 33, 0, 0, "1"));
            }
            // Declarations come after all data lines. Declaration 36 depends on stocks alone.
            // Declaration 72 is written once, even when rental property and land are both
            // selected.
            if (Stocks)
            {
                jText.AppendLine(createDeclarationLine(36, 1, 0, 0));
            }
            if (RentalProperty || LandAndEquipment)
            {
                jText.AppendLine(createDeclarationLine(72, 1, 0, 0));
            }
        }
    }
}
