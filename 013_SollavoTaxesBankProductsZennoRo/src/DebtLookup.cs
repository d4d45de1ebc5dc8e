/*
 * Checks, through COM, whether either of two identifiers appears in a text file, by hashing each
 * and looking for a line that begins with either hash. The result comes back as an integer from
 * DebtLookupResult, and exception text comes back through the ref parameter.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Sollavo.Taxes.BankProducts.Utilities;

namespace Sollavo.Taxes.BankProducts.ZennoRo
{
    [ComVisible(true)]
    [Guid("ACBA3610-F9C9-4FA6-8ADE-54B2BAD630AC")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDebtLookup
    {
        int LookupDebt(string path, string ssn1, string ssn2, ref string errorMessage);
    }

    [Guid("5098161C-3BC7-46DB-B529-29A95338149F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class DebtLookup : IDebtLookup
    {
        public int LookupDebt(string path, string ssn1, string ssn2, ref string errorMessage)
        {
            try
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    // Both hashes are computed once before the scan, so each line is only compared
                    // against two fixed prefixes.
                    string hashedText1 = Hash(ssn1);
                    string hashedText2 = Hash(ssn2);

                    while (reader.Peek() >= 0)
                    {
                        string line = reader.ReadLine();

                        // This is a prefix match, so the hash must start the line; the first
                        // matching line ends the scan.
                        if (line.StartsWith(hashedText1) || line.StartsWith(hashedText2))
                        {
                            return (int)DebtLookupResult.Fail;
                        }
                    }
                }

                return (int)DebtLookupResult.Pass;
            }
            catch (Exception ex)
            {
                // errorMessage is written only here; on Pass or Fail it keeps whatever the caller
                // passed in.
                errorMessage = ex.Message;
                return (int)DebtLookupResult.Error;
            }
        }

        #region Hashing Functions
        private string Hash(string text)
        {
            return HashGenerator.GenerateSHA1Hash(text);
        }
        #endregion
    }

    [ComVisible(true)]
    [Guid("0548951B-8877-4ADE-9F68-24EC59CD6110")]
    public enum DebtLookupResult
    {
        /// <summary>
        /// The numbering is Pass 0, Fail 1 and Error 2; LookupDebt returns these integers, so
        /// reordering changes what COM callers receive.
        /// </summary>
        Pass,
        Fail,
        Error
    }
}
