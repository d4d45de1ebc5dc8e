/*
 * Checks that encrypting a fixed plaintext gives a J-file that decrypts with the pass phrase the
 * encryptor derives for the same taxpayer, year and product code. It also checks that a product
 * code adds an ASCII header in front of the cipher text and changes the pass phrase, that the file
 * name depends on the package and the TIN, and what an unknown tax year falls back to. Encrypt
 * gives each call a fresh temp folder, reads the output back, and removes the folder even when
 * encryption throws.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace FenteDor.LorviLin.JFileEncryption.Tests
{
    public class JFileEncryptorTests
    {
        static readonly byte[] Plain = Encoding.ASCII.GetBytes("pro forma data");

        static byte[] Encrypt(string product)
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                File.WriteAllBytes(Path.Combine(folder, "input.dat"), Plain);
                new JFileEncryptor().CreateEncryptedJFile("123-45-6789", "Individual", 2015, "input.dat", folder, false, product);
                // The output name is the one GetJFileName gives for this TIN and "Individual", as
                // the naming test asserts.
                return File.ReadAllBytes(Path.Combine(folder, "JIPCNRP7.prf"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void JFileIsEncryptedWithTheTaxpayersPassPhrase()
        {
            // An empty product code means no header, so the whole file is cipher text.
            byte[] jfile = Encrypt("");
            string passPhrase = new JFileEncryptor().GeneratePassphrase("123-45-6789", "Individual", 2015, "");
            Assert.Equal(32, passPhrase.Length);
            Assert.Equal(Plain, new JFileCipher().Decrypt(passPhrase, jfile, "1", 1));
        }

        [Fact]
        public void AProductCodeAddsTheHeaderAndChangesThePassPhrase()
        {
            byte[] jfile = Encrypt("PRD");
            const string header = "CCHJFILEHEADER11PRD";
            Assert.Equal(header, Encoding.ASCII.GetString(jfile, 0, header.Length));
            var encryptor = new JFileEncryptor();
            string passPhrase = encryptor.GeneratePassphrase("123-45-6789", "Individual", 2015, "PRD");
            Assert.NotEqual(encryptor.GeneratePassphrase("123-45-6789", "Individual", 2015, ""), passPhrase);
            // Only the bytes after the header are cipher text; the header is stripped before
            // decrypting.
            byte[] body = new byte[jfile.Length - header.Length];
            Array.Copy(jfile, header.Length, body, 0, body.Length);
            Assert.Equal(Plain, new JFileCipher().Decrypt(passPhrase, body, "1", 1));
        }

        [Fact]
        public void JFileNamesCarryThePackageLetterAndTheEncodedTin()
        {
            Assert.Equal("JIPCNRP7.prf", JFileEncryptor.GetJFileName("123-45-6789", "Individual"));
            Assert.Equal("JEPCNRP7.prf", JFileEncryptor.GetJFileName("123456789", null));
        }

        [Fact]
        public void AnUnknownTaxYearFallsBackToTheDefaultSettings()
        {
            Assert.Same(TaxYearSettings.Default, TaxYearSettings.GetSettings(1999));
            // The default settings give an empty pass phrase, unlike the 32-character one for
            // 2015.
            Assert.Equal("", new JFileEncryptor().GeneratePassphrase("123-45-6789", "Individual", 1999, ""));
            Assert.Equal(2015, TaxYearSettings.GetSettings(2015).Year);
        }
    }
}
