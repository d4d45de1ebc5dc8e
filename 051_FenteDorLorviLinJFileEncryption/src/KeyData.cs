using System.IO;
using System.Text;
using FenteDor.Core.DelphiInterop;

namespace FenteDor.LorviLin.JFileEncryption
{
    /// <summary>
    /// Inputs of a passphrase. Write and Read must keep the same field order: string, byte, Int32,
    /// string.
    /// </summary>
    internal class KeyData 
    {
        #region Members and accessors
        private string _tin;
        private byte _package;
        private int _year;
        private string _product;

        public string Tin
        {
            get { return _tin; }
            set { _tin = value; }
        }

        public byte Package
        {
            get { return _package; }
            set { _package = value; }
        }

        public int Year
        {
            get { return _year; }
            set { _year = value; }
        }

        public string Product
        {
            get { return _product; }
            set { _product = value; }
        }
        #endregion

        /// <summary>
        /// BinaryWriter.Write(string) throws on null, so Tin and Product must be set; Product stays
        /// null when no product was given.
        /// </summary>
        public void Write(BinaryWriter writer)
        {
            writer.Write(Tin);
            writer.Write(Package);
            writer.Write(Year);
            writer.Write(Product);
        }

        public void Read(BinaryReader reader)
        {
            Tin = reader.ReadString();
            Package = reader.ReadByte();
            Year = reader.ReadInt32();          
            Product = reader.ReadString();

        }

        /// <summary>
        /// Example: TIN "123456789", Individual, 2015 gives "123456789@US@2015", which has 17
        /// characters and is cut to 16, dropping the last year digit. A year without settings gets
        /// Default, whose length is 0.
        /// </summary>
        public string GetPassphrase()
        {
            // Get the settings specific to this year
            TaxYearSettings settings = TaxYearSettings.GetSettings(Year);

            // get the length of the passphrase to generate from the year settings
            int targetLength = settings.PassphraseLength;
            
            var tempPhrase = string.Empty;
            var packageName = PackageName.Parse(Package);
            if (string.IsNullOrEmpty(Product))
            {
                 tempPhrase = string.Format(settings.PassphraseFormat, Tin.Replace("-", ""), packageName.ShortName, Year);
            } else
            {
                 // The product form uses Tin as stored, with no separators and no year.
                 tempPhrase = Tin + packageName.ShortName + Product;
            }
            // create a temp string padded to the length of TargetLength

            // creates a string padding on the right with the specified character
            tempPhrase = tempPhrase.PadRight(targetLength, 'X').Substring(0, targetLength);

            // get the length of the temp string
            int sessionKeySize = tempPhrase.Length;

            // extract every bit from the sessionkey string as an Ascii byte type and put it into bytes array
            int charsConverted, charsUsed;
            bool completed;
            byte[] sessionKeyBytes = new byte[sessionKeySize];
            // ASCII gives one byte per character, so the buffer size matches; non-ASCII characters
            // become '?'.
            Encoding.ASCII.GetEncoder().Convert(tempPhrase.ToCharArray(), 0, sessionKeySize
                , sessionKeyBytes, 0, sessionKeySize, true, out charsConverted, out charsUsed, out completed);

            // scramble those bytes and turn them into the passphrase string
            return PassphraseBuilder.GetPhrase(sessionKeyBytes, 0, targetLength);            
        }
    }
}
