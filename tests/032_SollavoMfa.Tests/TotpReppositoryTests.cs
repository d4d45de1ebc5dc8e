/*
 * Round-trips the secrets file through separate repository instances. No explicit save is ever
 * called, yet a new instance loading the same path sees each set and remove, so every change is
 * written to the file as it is made.
 */
using System.IO;
using System.Net;
using Xunit;

namespace Sollavo.Mfa.Tests
{
    public class TotpReppositoryTests
    {
        [Fact]
        public void SecretsFileKeepsSetSecretsAndDropsRemovedUsers()
        {
            var file = Path.GetTempFileName();
            try
            {
                var writer = new TotpReppository();
                // file + ".new" does not exist yet; GetTempFileName only supplies a unique base
                // name.
                writer.Load(file + ".new"); // no file yet: created by the first save
                writer.SetTotpSecret("alice", writer.ConvertToSecureString("GEZDGNBVGY3TQOJQ"));
                writer.SetTotpSecret("bob", writer.ConvertToSecureString("JBFHX9CSUMMI2IFV"));
                writer.AddUser("carol"); // no secret yet: not written

                var reader = new TotpReppository();
                reader.Load(file + ".new");
                Assert.Equal("GEZDGNBVGY3TQOJQ", new NetworkCredential("", reader.GetTotpSecret("alice")).Password);
                // AddUser alone stores nothing readable, so the lookup returns null.
                Assert.Null(reader.GetTotpSecret("carol"));

                // Removing through the reader rather than the writer shows that any loaded
                // instance writes back to the file.
                reader.RemoveUser("alice");

                var again = new TotpReppository();
                again.Load(file + ".new");
                Assert.Null(again.GetTotpSecret("alice"));
                Assert.Equal("JBFHX9CSUMMI2IFV", new NetworkCredential("", again.GetTotpSecret("bob")).Password);
            }
            finally
            {
                File.Delete(file);
                File.Delete(file + ".new");
            }
        }
    }
}
