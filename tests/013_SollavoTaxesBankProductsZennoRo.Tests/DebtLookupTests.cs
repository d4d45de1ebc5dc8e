/*
 * Checks a debt lookup against a file of SHA-1 hashed SSNs, written as uppercase hex with a
 * trailing field. The constructor writes the file and Dispose deletes it. The tests cast the
 * DebtLookupResult members to int to match LookupDebt's return value. They show the by-ref error
 * text staying empty on Pass or Fail and being filled on Error.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Sollavo.Taxes.BankProducts.ZennoRo;
using Xunit;

namespace SollavoTaxesBankProductsZennoRo.Tests
{
    public class DebtLookupTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own temp file, and
        /// Dispose removes it.
        /// </summary>
        readonly string path = Path.GetTempFileName();

        public DebtLookupTests()
        {
            // One hashed SSN a line, followed by other fields.
            File.WriteAllLines(path, new[] { "111111111", "987654321" }.Select(ssn =>
                string.Concat(SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(ssn)).Select(b => b.ToString("X2"))) + "|2026"));
        }

        public void Dispose()
        {
            File.Delete(path);
        }

        [Fact]
        public void SpouseSsnInTheFileFails()
        {
            string error = "";
            // Only the second SSN, 987654321, is hashed into the file, so the lookup fails on it
            // even though the first SSN is a miss.
            Assert.Equal((int)DebtLookupResult.Fail, new DebtLookup().LookupDebt(path, "123456789", "987654321", ref error));
            Assert.Equal("", error);
        }

        [Fact]
        public void MissPassesAndUnreadableFileIsAnError()
        {
            string error = "";
            Assert.Equal((int)DebtLookupResult.Pass, new DebtLookup().LookupDebt(path, "123456789", "222222222", ref error));
            Assert.Equal("", error);

            // The error variable still holds the empty text from the earlier call, so the
            // non-empty check shows this failure wrote it.
            Assert.Equal((int)DebtLookupResult.Error, new DebtLookup().LookupDebt(path + ".missing", "123456789", "222222222", ref error));
            Assert.NotEqual("", error);
        }
    }
}
