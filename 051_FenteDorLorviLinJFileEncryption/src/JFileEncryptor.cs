using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using FenteDor.Core.DelphiInterop;

namespace FenteDor.LorviLin.JFileEncryption
{
    [ComVisible(true)]
    [Guid("121D6A86-C3C0-40d7-AFE5-4A60BD7A3E01")]
    public interface IJFileEncryptor
    {
        /// <summary>
        /// DispIds are what late-bound COM callers bind to; renumbering or reusing one changes
        /// which member they reach.
        /// </summary>
        [DispId(1)]
        string GeneratePassphrase(string tin, string package, int year, string product);
        [DispId(2)]
        byte[] CreateEncryptedJFile(string tin, string packageName, int year, byte[] plainTextJFileBytes);
        [DispId(3)]
        void CreateEncryptedJFile(string tin, string package, int year, string outputFileName, Stream inStream);
        [DispId(4)]
        void CreateEncryptedJFile(string tin, string package, int year, string inputFileName, string outputFilePath, bool import, string product);
    }

    [ComVisible(true)]
    [Guid("9C4FDD1C-4D3E-4ab7-844E-3248CA9A29AF")]
    [ClassInterface(ClassInterfaceType.None)]
    public class JFileEncryptor : IJFileEncryptor
    {
        /// <summary>
        /// One symbol per 5-bit value, indexed 0 to 31; reordering it renames every J and import
        /// file.
        /// </summary>
        private const string BASE32CHARS = "236789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private const string JFILE_HEADER = "CCHJFILEHEADER";
        /// <summary>
        /// Six 5-bit groups cover 30 bits, so TIN bits above bit 29 never reach the file name.
        /// </summary>
        private const int ENCODEDSTRINGLENGTH = 6;

        public static string getJFileName(string pSSN) 
        {
            return "JE" + EncodeTinToBase32(pSSN.Replace("-", "")) + ".prf";
        }

        /// <summary>
        /// An empty package gives the same "JE" prefix as getJFileName, and EstateTax's letter
        /// produces it too. An unknown name parses to None, whose Letter is null, so the name is
        /// just "J" plus the six symbols.
        /// </summary>
        public static string GetJFileName(string pSSN, string package)
        {
            if (string.IsNullOrEmpty(package))
            {
                return "JE" + EncodeTinToBase32(pSSN.Replace("-", "")) + ".prf";
            }
            return "J" + PackageName.Parse(package).Letter + EncodeTinToBase32(pSSN.Replace("-", "")) + ".prf";

        }

        /// <summary>
        /// Characters come straight from the input file name, so names shorter than two characters
        /// (interview) or three (otherwise) throw. Example: "I5x.txt" becomes
        /// "I.5.&lt;code&gt;.int"; "ABCD.txt" becomes "ABC.&lt;code&gt;.imp".
        /// </summary>
        private static string getImportFileName(string tin, string inputFileName, bool isInterview)
        {
            var base32 = EncodeTinToBase32(tin.Replace("-", ""));

            if (isInterview)
            {
                string form = Path.GetFileName(inputFileName).Substring(0, 1);
                string seq = Path.GetFileName(inputFileName).Substring(1, 1);
                return string.Format("{0}.{1}.{2}.int", form, seq, base32);
            }

            string formName = Path.GetFileName(inputFileName).Substring(0, 3);
            return string.Format("{0}.{1}.imp", formName, base32);
        }

        /// <summary>
        /// Emits the lowest five bits first. Int32.Parse throws on non-numeric text or values past
        /// Int32 range; nine-digit TINs fit. Example: "1" gives index 1 and then five zeros,
        /// "322222".
        /// </summary>
        public static string EncodeTinToBase32(string tin) 
        {
          
            int ii = 0;
            int cur = 0;
            int imp = Int32.Parse(tin);
            string encTIN = string.Empty;

            for (ii = 0; ii < ENCODEDSTRINGLENGTH; ii++)
            {
                cur = imp & 31;
                encTIN = encTIN + BASE32CHARS[cur];
	            imp >>= 5;
            } // for       
            return encTIN;
        }

        /// <summary>
        /// Dashes are stripped here. An unknown package name maps to None, whose Id of -1 makes
        /// Convert.ToByte throw OverflowException. An empty product leaves Product null, which
        /// selects the year's format in GetPassphrase.
        /// </summary>
        public string GeneratePassphrase(string tin, string package, int year, string product)
        {
            var keyData = new KeyData();
            keyData.Tin = tin.Replace("-", "");
            keyData.Package = Convert.ToByte(PackageName.Parse(package).Id);
            keyData.Year = year;

            if (!string.IsNullOrEmpty(product))
            {
                keyData.Product = product;
            }
            return keyData.GetPassphrase();

        }    
       public byte[] CreateEncryptedJFile(string tin, string packageName, int year, byte[] plainTextJFileBytes)
       {
           var cipher = new JFileCipher();
           // The name is parsed here and again in GeneratePassphrase; an unknown name still ends
           // in the OverflowException there.
           string passPhrase = GeneratePassphrase(tin, PackageName.Parse(packageName).Name, year, string.Empty);
           return cipher.Encrypt(passPhrase, plainTextJFileBytes);
       }

       /// <summary>
       /// Only the directory of outputFileName is used; the file name is always GetJFileName(tin,
       /// package). With no directory the file goes to the Proforma folder under the application
       /// base directory. The output file is created or truncated before the input is read, and
       /// stays so if encryption throws.
       /// </summary>
       public void CreateEncryptedJFile(string tin, string package, int year, string outputFileName, Stream inStream)
       {
           var cipher = new JFileCipher();
           string passPhrase = GeneratePassphrase(tin, package, year, string.Empty);

           // get jfile name from tin and package
           string jfilename = GetJFileName(tin, package);

           // get path from output file name
           string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Proforma");
           string dir = Path.GetDirectoryName(outputFileName);
          
           if (!string.IsNullOrEmpty(dir))
           {
              path = dir;
           }

           // create encrypted jfile
           var outStream = new FileStream(Path.Combine(path, jfilename), FileMode.Create);

           // write the filestream out            
           try
           {
               // The whole stream is buffered and sized by Length, so it must be seekable; lengths
               // past Int32 range fail in Convert.ToInt32.
               var inBuffer = new byte[inStream.Length];
               inStream.Read(inBuffer, 0, Convert.ToInt32(inStream.Length));
               byte[] encBytes = cipher.Encrypt(passPhrase, inBuffer);

               // Whatever DelphiBinaryWriter writes for the array is copied to the file as is.
               using (BinaryWriter binStrmWrt = new DelphiBinaryWriter(new MemoryStream()))
               {
                   binStrmWrt.Write(encBytes);
                   // Rewinding is required; reading from the end position would copy nothing.
                   binStrmWrt.BaseStream.Position = 0;
                   var outBuffer = new byte[binStrmWrt.BaseStream.Length];
                   binStrmWrt.BaseStream.Read(outBuffer, 0, outBuffer.Length);
                   outStream.Write(outBuffer, 0, outBuffer.Length);
               }
           }
           finally
           {
               outStream.Close();
           }
       }

        /// <param name="inputFileName">This can be a full path and file name, but is recommended to just be the
        /// file name unless it is truely necessary to specify the full path (in which case they should also specify
        /// the output file path)</param>
        /// <param name="outputFilePath">The folder where the encrypted file will be placed.  If this is not specified,
        /// then the encryptor assumes the encrypted file will live in the Proforma folder, if Import is not true,
        /// or it assumes the encrypted file will live in the import folder.  The input file is read from the same folder.</param>
        /// <param name="import">If Import is set to true, then the file is treated as an import file, named after the
        /// input file and the encoded TIN, and is output to the Import folder for processing</param>
        /// <param name="product">The product code to be included in the JFILE HEADER which is only written when a
        /// product code is given</param>
        public void CreateEncryptedJFile(string tin, string package, int year, string inputFileName, string outputFilePath, bool import, string product)
        {
            var cipher = new JFileCipher();
            string passPhrase = string.Empty;
            if (string.IsNullOrEmpty(product))
            {
               passPhrase = GeneratePassphrase(tin, package, year, string.Empty);
            } else
            {
                passPhrase = GeneratePassphrase(tin,package, year, product);     
            }

            string path = string.Empty;

            // New style header fields
            string key_typeStr = string.Empty;
            int key_product = 0;

            // From 2009 on, key type "1" and product 1 go to Encrypt and into the header; earlier
            // years pass an empty type and 0.
            if (year >= 2009)
            {
                key_typeStr = "1";
                key_product = 1; // always 1
            }

            // Check to see if the output file name was explicitly spelled out when this
            // method was called, and if not, then assume it is the traditional Proforma
            // folder or the Import folder depending on the boolean for import
            if (!string.IsNullOrEmpty(outputFilePath))
            {
                path = outputFilePath;
            }
            else if (import)
            {
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Import");
            } else
            {
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Proforma");
            }
        
            // if this method was called with a boolean identfying this as an import file,
            // then there is a different file naming convention the encrypted file must
            // live as.  This file naming convention is DDD.encodedTIN.imp
            string outputFileName = string.Empty;
            if (import)
            {
                // Interview files are those starting with "I" plus the last digit of the year,
                // e.g. "I5" for 2015; Substring(3,1) needs a year of at least four digits.
                outputFileName = getImportFileName(tin, 
                                                   inputFileName,
                                                   inputFileName.StartsWith("I" + year.ToString().Substring(3,1)));
                          
            }
            // otherwise it will have the naming convention of JX123456.prf where X
            // is the package identified and 123456 is the encoded TIN
            else
            {
                outputFileName = GetJFileName(tin, package);    
            }                        
            // create encrypted jfile
            var jFile = new FileStream(Path.Combine(path, outputFileName), FileMode.Create);        

            // write the filestream out            
            FileStream inFileStream = new FileStream(Path.Combine(path, inputFileName), FileMode.Open, FileAccess.Read);
            // The input is read from the same folder as the output unless inputFileName is rooted,
            // in which case Path.Combine returns it unchanged. The output file is already created
            // or truncated before the input is opened.
            try
            {
                // read the Input file into a byte array
                var inBuffer = new byte[inFileStream.Length];
                inFileStream.Read(inBuffer, 0, Convert.ToInt32(inFileStream.Length));
                byte[] jfileBytes;

                // encrypt the input file bytes using the generated passphrase
                byte[] encBytes = 
                    cipher.Encrypt(passPhrase, inBuffer, key_typeStr, key_product);

                // Without a product the file is the bare ciphertext, with no header.
                if (string.IsNullOrEmpty(product))
                { 
                    // jfile is made up of the encrypted bytes
                    jfileBytes = new byte[encBytes.Length];
                    encBytes.CopyTo(jfileBytes, 0);
                }
                else
                {
                    // build new string with header information
                    // "CCHJFILEHEADER11" + prdCode
                   var phraseStr = JFILE_HEADER + key_typeStr + key_product + product;
                   // Example: year 2015 with product "ABC" gives "CCHJFILEHEADER11ABC"; before
                   // 2009 it is "CCHJFILEHEADER0ABC". The header has no length or terminator, and
                   // ASCII turns any non-ASCII product character into '?'.
                   var byteHeader = System.Text.Encoding.ASCII.GetBytes(phraseStr);

                   jfileBytes = new byte[byteHeader.Length + encBytes.Length];
                   byteHeader.CopyTo(jfileBytes, 0);
                   encBytes.CopyTo(jfileBytes, byteHeader.Length);
                }                
                
                // using a binarywriter to write the jfile out as a binary file
                using (BinaryWriter binStrmWrt = new DelphiBinaryWriter(new MemoryStream()))
                {
                    binStrmWrt.Write(jfileBytes);
                    binStrmWrt.BaseStream.Position = 0;
                    var outBuffer = new byte[binStrmWrt.BaseStream.Length];
                    binStrmWrt.BaseStream.Read(outBuffer, 0, outBuffer.Length);
                    jFile.Write(outBuffer,0, outBuffer.Length);
                }
            }
            finally
            {
                inFileStream.Close();
                jFile.Close();
            }        
        }
    }
}
