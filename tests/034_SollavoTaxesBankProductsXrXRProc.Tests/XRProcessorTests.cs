/*
 * Runs the refund-transfer processor end to end against a local partner server, and tests its
 * request builder and encryptor on their own. Return lists each entry of the open return as form,
 * entry, type code and value. WriteConfig turns that table into the XML config the processor
 * reads, and Binder serves the same table as the desktop return and records whatever the processor
 * writes back. Each test gets a fresh free port, partner server and temp config from the
 * constructor, and Dispose removes the server and the config. Process runs the processor while a
 * Windows Forms timer records and closes every message box, so a refusal lands in messageBoxes
 * instead of blocking the test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using RefundTransferService;
using Sollavo.Taxes.BankProducts.Xr.XRProcessor;
using Xunit;

namespace SollavoTaxesBankProductsXrXRProc.Tests
{
    public class XRProcessorTests : IDisposable
    {
        // form|entry|type|value of the return; every entry the request maps is configured.
        static readonly string[] Return =
        {
            "0RBRAL|RTNSETID|s|RS000123", "0RBRAL|TPSSN|s|123-45-6789", "0RBRAL|CNAME|s|MAIN STREET TAX", "0RBRAL|TWVER|s|26.1",
            "0RBRAL|OSVER|s|Linux", "0RBRAL|ADDRESS|s|100 MARKET ST", "0RBRAL|NAME2|s|", "0RBRAL|CITY|s|SPRINGFIELD", "0RBRAL|STATE|s|IL",
            "0RBRAL|ZIPCODE|s|62701", "0RBRAL|LASTCHG|s|20260210154502", "0RBRAL|EFIN|i|12345", "0RBRAL|IPADDR|s|192.0.2.10",
            "0RBRAL|BANKVER|s|2026.1", "0RBRAL|STATUS|i|2", "0RBRAL|DEPENDS|i|2", "0RBRAL|EICAMT|d|1250.5", "0RBRAL|AGI|d|48200",
            "0RBRAL|TAXINC|d|22600", "0RBRAL|TAXFEE|d|189", "0RBRAL|REFUND|d|3412", "0RBRAL|PREPNAME|s|PAT PREPARER", "0RBRAL|PTIN|s|P01234567",
            "0RBRAL|TPNAME|s|JANE", "0RBRAL|LASTNAME|s|DOE", "0RBRAL|TPMI|s|Q", "0RBRAL|HPHONE|s|217-555-0101", "0RBRAL|TPDOB|s|1985-02-14",
            "0RBRAL|EMAIL|s|jane@example.com", "0RBRAL|CELL|s|217-555-0102", "0RBRAL|SPSSN|s|", "0RBRAL|SPNAME|s|", "0RBRAL|SPLAST|s|",
            "0RBRAL|SPMI|s|", "0RBRAL|SPHONE|s|", "0RBRAL|SPDOB|s|", "0RBRAL|SPEMAIL|s|", "0RBRAL|SCELL|s|", "0RBRAL|STABBR|s|IL",
            "0RBRAL|TPID-1A|s|DL", "0RBRAL|TPID-1B|s|D12345678", "0RBRAL|TPID-1C|s|IL", "0RBRAL|NUMSCHC|i|0", "0RBRAL|SCHC-1|x|",
            "0RBRAL|SCHC-31|i|0", "0RBRAL|NUMSTS|i|1", "0RBRAL|STREF|d|210", "RB-1|XRCARD|b|true", "RB-1|CARDNO|s|", "RB-1|MAILCARD|b|false",
            "RB-1|REFERID|s|WALKIN", "RB-1|OPTION1|s|", "RB-1|OPTION2|s|", "RB-1|OPTION3|s|", "RB-1|OPTION4|s|",
        };

        /// <summary>
        /// Field initializers run before the constructor body, so the partner server and the config
        /// URL both get this port.
        /// </summary>
        readonly int port = FreePort();
        readonly RefundTransferServer partner;
        readonly string configPath = Path.GetTempFileName();
        /// <summary>
        /// Shared by Process and the builder tests; a test that changes Values does so before
        /// building or processing.
        /// </summary>
        readonly Binder binder = new Binder();
        readonly List<string> messageBoxes = new List<string>();

        public XRProcessorTests()
        {
            partner = new RefundTransferServer(port);
            WriteConfig("http://127.0.0.1:" + port + "/");
        }

        public void Dispose()
        {
            partner.Dispose();
            File.Delete(configPath);
        }

        static int FreePort()
        {
            // Binding to port zero lets the system pick an unused port, which is read back and
            // released.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        void WriteConfig(string url)
        {
            // Entries are grouped into one Form element per form name. Every entry gets Length 6.
            // Type codes i, d and x become numeric, b becomes logical, and the rest become string.
            // Entries ending in DOB also get a yyyyMMdd format; for the others the null attribute
            // is simply left out by XElement.
            new XElement("XRConfig", new XElement("URL", url),
                Return.Select(r => r.Split('|')).GroupBy(f => f[0]).Select(form => new XElement("Form", new XAttribute("Name", form.Key),
                    form.Select(f => new XElement("Entry", new XAttribute("FieldId", f[1]), new XAttribute("Length", 6),
                        new XAttribute("Type", "id".Contains(f[2]) || f[2] == "x" ? "numeric" : f[2] == "b" ? "logical" : "string"),
                        f[1].EndsWith("DOB") ? new XAttribute("Format", "yyyyMMdd") : null))))).Save(configPath);
        }

        bool Process()
        {
            // Stands for the user who answers each message box with OK.
            var user = new Timer { Interval = 100 };
            // The tick handler runs on the UI thread whenever a message box's modal loop pumps
            // messages. It reads an open form's private msgbox_text field when the form has one,
            // and otherwise its title.
            user.Tick += (s, e) =>
            {
                // The open forms are copied first, because closing a form changes
                // Application.OpenForms during the loop.
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                {
                    messageBoxes.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) ?? form.Text);
                    form.Close();
                }
            };
            user.Start();
            // finally stops the timer even if the processor throws, so no tick outlives the call.
            try { return new RCXRProcessor().Process(configPath, binder, false); }
            finally { user.Stop(); }
        }

        [Fact]
        public void ProcessPostsTheReturnAndWritesBackTheRecord()
        {
            Assert.True(Process());

            // A successful run shows no message box at all.
            Assert.Empty(messageBoxes);
            // On success the processor writes a numeric record id and a GUID back through the
            // binder.
            Assert.Matches("^[0-9]+$", binder.Written["RB-1|RECORDID"]);
            Assert.True(Guid.TryParse(binder.Written["0RBRAL|GUID"], out _));
        }

        [Fact]
        public void BuilderFormatsTheReturnFields()
        {
            var config = new XRConfig(configPath);
            var request = new XRDataStringBuilder(binder, config).Build();

            // The integer 12345 comes back left-padded with a zero to six characters.
            Assert.Equal("012345", request.taxrtn_efin);
            // The SSN loses its dashes.
            Assert.Equal("123456789", request.rtnset_tin);
            Assert.Equal(new DateTime(1985, 2, 14), request.primary_dob);
            // A blank spouse birth date is built as the same fixed no-date value the blank
            // taxpayer test expects.
            Assert.Equal(new DateTime(1800, 1, 1), request.spouse_dob);
            // LASTCHG is read as a 14-digit stamp of year, month, day, hour, minute and second.
            Assert.Equal(new DateTime(2026, 2, 10, 15, 45, 2), request.rtnset_lastchange);
            Assert.Equal(1250.5m, request.indretf_eic);
            // Logical entries become Y or N flags.
            Assert.Equal("Y", request.xr_selected);
            Assert.Equal("N", request.xr_mail);
            // The transmission type joins FED with the state return's abbreviation.
            Assert.Equal("FED,IL", request.transmission_type);
            // An entry the return cannot give is zero-filled, and zeros count as no amount.
            Assert.Equal(0m, request.irs_cl1gross);
        }

        [Fact]
        public void BlankTaxpayerBirthDateIsBuiltAsNoDate()
        {
            // An empty taxpayer birth date gives the no-date value in both the primary and the
            // bank application fields.
            binder.Values["0RBRAL|TPDOB"] = "";
            var request = new XRDataStringBuilder(binder, new XRConfig(configPath)).Build();

            Assert.Equal(new DateTime(1800, 1, 1), request.primary_dob);
            Assert.Equal(new DateTime(1800, 1, 1), request.bankapp_dob);
        }

        [Fact]
        public void EachBuildTakesTheReturnsCurrentValues()
        {
            // The builder is reused, so Build has to read the binder again on each call rather
            // than cache the first result.
            var builder = new XRDataStringBuilder(binder, new XRConfig(configPath));
            var first = builder.Build();
            binder.Values["0RBRAL|TPSSN"] = "987-65-4321";
            var second = builder.Build();

            Assert.Equal("123456789", first.rtnset_tin);
            Assert.Equal("987654321", second.rtnset_tin);
        }

        [Fact]
        public void EncryptSendsEveryCharacterOfTheData()
        {
            // A run of 100 characters plus one more is expected to come back in two encrypted
            // parts, s1 and s2, and the final character must survive the split.
            var data = new string('7', 100) + "9";
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                var keyFile = Path.GetTempFileName();
                // The key file carries only the public half of the key, so decrypting needs the
                // test's rsa instance.
                File.WriteAllText(keyFile, "<XR><FileVersion>1.1</FileVersion><BaseURL>https://xr.example/s.aspx</BaseURL><PublicKey>" + rsa.ToXmlString(false) + "</PublicKey></XR>");
                var encryptor = new XREncrypt();
                encryptor.LoadAlternateKey(keyFile);
                // The query string after the question mark is split into names and unescaped
                // values.
                var query = encryptor.Encrypt(data).Split('?')[1].Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]));
                File.Delete(keyFile);

                Assert.Equal("2", query["s0"]);
                // Each part is base64 RSA ciphertext with PKCS#1 v1.5 padding, since the false
                // argument turns OAEP off; decrypting and joining both parts must give back all
                // 101 characters.
                Assert.Equal(data, string.Concat(new[] { "s1", "s2" }.Select(s => Encoding.ASCII.GetString(rsa.Decrypt(Convert.FromBase64String(query[s]), false)))));
            }
        }

        [Fact]
        public void RefusalsAreShownAndNothingIsWritten()
        {
            // With XRCARD false the run fails and exactly one message box is shown.
            binder.Values["RB-1|XRCARD"] = "false";
            Assert.False(Process());
            Assert.Contains("Invalid", messageBoxes.Single());

            // A path the partner server does not serve gives the not-available message.
            WriteConfig("http://127.0.0.1:" + port + "/missing/");
            Assert.False(Process());
            Assert.Equal("XR service not available.", messageBoxes.Last());

            // A newly picked free port has no listener, so the call itself fails.
            WriteConfig("http://127.0.0.1:" + FreePort() + "/");
            Assert.False(Process());
            Assert.StartsWith("Exception occurred during call to XR", messageBoxes.Last());
            // None of the three failures writes anything back to the return.
            Assert.Empty(binder.Written);
        }

        /// <summary>The return open in the desktop program.</summary>
        sealed class Binder : IReturnBinderAdaptor
        {
            /// <summary>
            /// Keys are form|entry and values are the fourth field; the type codes are kept
            /// separately in types.
            /// </summary>
            public readonly Dictionary<string, string> Values = Return.ToDictionary(r => string.Join("|", r.Split('|').Take(2)), r => r.Split('|')[3]);
            readonly Dictionary<string, string> types = Return.ToDictionary(r => string.Join("|", r.Split('|').Take(2)), r => r.Split('|')[2]);
            public readonly Dictionary<string, string> Written = new Dictionary<string, string>();

            string Value(string form, string entry) { return Values[form + "|" + entry]; }

            public bool GetIsEntryValueString(string formName, string entryName) { return types[formName + "|" + entryName] == "s"; }
            /// <summary>
            /// Both i and d count as numeric.
            /// </summary>
            public bool GetIsEntryValueNumeric(string formName, string entryName) { return "id".Contains(types[formName + "|" + entryName]); }
            public bool GetIsEntryValueBoolean(string formName, string entryName) { return types[formName + "|" + entryName] == "b"; }
            public string GetFormEntryValueAsString(string formName, string entryName) { return Value(formName, entryName); }
            public string GetFormEntryValueAsFormattedString(string formName, string entryName) { return Value(formName, entryName); }
            /// <summary>
            /// Integers are parsed as invariant-culture doubles and truncated.
            /// </summary>
            public int GetFormEntryValueAsInteger(string formName, string entryName) { return (int)double.Parse(Value(formName, entryName), CultureInfo.InvariantCulture); }
            public double GetFormEntryValueAsDouble(string formName, string entryName) { return double.Parse(Value(formName, entryName), CultureInfo.InvariantCulture); }
            public bool GetFormEntryValueAsBoolean(string formName, string entryName) { return bool.Parse(Value(formName, entryName)); }

            public EntryValueType GetEntryValueType(string formName, string entryName)
            {
                switch (types[formName + "|" + entryName])
                {
                    case "s": return EntryValueType.tString;
                    case "i": return EntryValueType.tInteger;
                    case "d": return EntryValueType.tDouble;
                    case "b": return EntryValueType.tBool;
                    // An unknown key throws at the dictionary lookup before this point, so the
                    // default is reached only by a listed code such as x.
                    default: throw new InvalidOperationException("no such entry in the return");
                }
            }

            /// <summary>
            /// Writes go to Written, not Values, so tests can tell what the processor set.
            /// </summary>
            public void SetEntryValueAsString(string formName, string entryName, string value) { Written[formName + "|" + entryName] = value; }
            public void SetEntryValueAsInteger(string formName, string entryName, int value) { Written[formName + "|" + entryName] = value.ToString(); }
        }
    }
}
