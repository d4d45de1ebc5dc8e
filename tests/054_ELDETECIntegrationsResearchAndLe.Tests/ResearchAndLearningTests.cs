/*
 * Runs the link-building COM entry class end to end against a local OneId server. The constructor
 * reserves a free loopback port and starts the server there with one seeded user. It then points
 * the library's settings at that server through reflection, so every sign-in during a test reaches
 * it. Open creates and initializes a builder. The tests check each link's path and issued code,
 * pub pre-authorization, reuse of the code, refusals, and the settings validity rule. xUnit builds
 * a new instance for each test, and Dispose stops that test's server.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using ELDETEC.Integrations.ResearchAndLearning;
using ELDETEC.Integrations.ResearchAndLearning.Interop;
using ELDETEC.Integrations.ResearchAndLearning.OneId;
using OneIdService;
using Xunit;

namespace ELDETECIntegrationsResearchAndLe.Tests
{
    /// <summary>The COM entry class as the desktop program drives it, signing in at the OneId stand-in.</summary>
    public class ResearchAndLearningTests : IDisposable
    {
        readonly OneIdServer oneId;

        public ResearchAndLearningTests()
        {
            // Port 0 lets the OS pick a free port, and the listener is stopped at once so the
            // server can bind that same port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // The seed holds the user name and password that Open uses by default, plus pubs 101
            // and 102, which the pre-authorization test relies on.
            oneId = new OneIdServer(port, "preparer01:research-pass:101,102");
            // Default is a static property, hence GetValue(null); overwriting OneIdUrl here
            // changes the value the library reads for this process.
            var settings = (ApplicationSettingsBase)typeof(OneIdResearchLinkAuthorizer).Assembly
                .GetType("ELDETEC.Integrations.ResearchAndLearning.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["OneIdUrl"] = new Uri("http://127.0.0.1:" + port + "/oneid/");
        }

        public void Dispose()
        {
            oneId.Dispose();
        }

        /// <summary>
        /// The default arguments match the seeded account, so a plain Open() signs in successfully.
        /// </summary>
        static IResearchAndLearningBuilder Open(string userName = "preparer01", string password = "research-pass")
        {
            IResearchAndLearningBuilder builder = new ResearchAndLearning();
            builder.Initialize(new ResearchAndLearningSettings { UserName = userName, Password = password });
            return builder;
        }

        public static IEnumerable<object[]> Links()
        {
            // Each row pairs a builder call with the link expected up to and including authcode=;
            // spaces in arguments come out encoded, e.g. "Pub 17" becomes Pub%2017 and "Sch C"
            // becomes Sch%20C.
            yield return new object[] { (Func<IResearchAndLearningBuilder, string>)(b => b.BuildResearchHomeLink()), "https://research.tax.example/?authcode=" };
            yield return new object[] { (Func<IResearchAndLearningBuilder, string>)(b => b.BuildCalculatorLink("mortgage")), "https://research.tax.example/calculators/mortgage?authcode=" };
            yield return new object[] { (Func<IResearchAndLearningBuilder, string>)(b => b.BuildClientLetterLink("1040")), "https://research.tax.example/clientletters/1040?authcode=" };
            yield return new object[] { (Func<IResearchAndLearningBuilder, string>)(b => b.BuildDocumentLink("Pub 17", "12.3")), "https://research.tax.example/document?pub=Pub%2017&para=12.3&authcode=" };
            yield return new object[] { (Func<IResearchAndLearningBuilder, string>)(b => b.BuildSmartChartsLink("1040")), "https://research.tax.example/smartcharts/?product=1040&authcode=" };
            yield return new object[] { (Func<IResearchAndLearningBuilder, string>)(b => b.BuildTaxPrepPartnerLink(2025, "1040", "Sch C", "7")), "https://research.tax.example/taxprep?year=2025&product=1040&form=Sch%20C&line=7&authcode=" };
            yield return new object[] { (Func<IResearchAndLearningBuilder, string>)(b => b.BuildToolLink("depreciation")), "https://research.tax.example/tools/depreciation?authcode=" };
        }

        [Theory]
        [MemberData(nameof(Links))]
        public void BuildLink_SignedIn_LinkCarriesTheIssuedCode(Func<IResearchAndLearningBuilder, string> build, string expectedStart)
        {
            var link = build(Open());

            Assert.StartsWith(expectedStart, link);
            // The issued code must be exactly 32 lowercase hex characters and must end the link.
            Assert.Matches("authcode=[0-9a-f]{32}$", link);
        }

        [Fact]
        public void PreAuthorizeAccessToPubId_AllowedOnlyWhenEveryPubIsTheUsers()
        {
            var builder = Open();

            Assert.True(builder.PreAuthorizeAccessToPubId(101, 102));
            // 103 is not among the user's pubs, so the pair is refused even though 101 alone would
            // pass.
            Assert.False(builder.PreAuthorizeAccessToPubId(101, 103));
        }

        [Fact]
        public void BuildLink_OneSignInPerInitialize()
        {
            var builder = Open();
            // Taking index 1 after splitting on '=' works because tool and calculator links have
            // no '=' before authcode.
            var code = builder.BuildToolLink("a").Split('=')[1];

            Assert.Equal(code, builder.BuildCalculatorLink("b").Split('=')[1]);
            // A second Open yields a fresh builder, which must come back with a different code.
            Assert.NotEqual(code, Open().BuildToolLink("a").Split('=')[1]);
        }

        [Fact]
        public void BuildLink_WrongPassword_ThrowsTheServiceRefusal()
        {
            var e = Assert.Throws<UnauthorizedAccessException>(() => Open(password: "wrong").BuildResearchHomeLink());

            // The expected message is the service's refusal with the error name invalid_grant
            // before its description.
            Assert.Equal("invalid_grant: The user name or password is incorrect.", e.Message);
        }

        [Fact]
        public void BuildLink_NoPassword_RefusedBeforeSignIn()
        {
            Assert.Throws<InvalidOperationException>(() => Open(password: "").BuildResearchHomeLink());
        }

        /// <summary>
        /// A local implementation lets the IsValid extension be checked apart from the library's
        /// own settings class.
        /// </summary>
        class Settings : IResearchAndLearningSettings
        {
            public string UserName { get; set; }
            public string Password { get; set; }
            public string IpAddress { get; set; }
            public bool IsIpAddressAllowed { get; set; }
        }

        [Fact]
        public void IsValid_CredentialsOrAnAllowedAddressAlone()
        {
            Assert.True(new Settings { UserName = "u", Password = "p" }.IsValid());
            Assert.True(new Settings { IsIpAddressAllowed = true }.IsValid());
            // A user name without a password fails even with the address allowed, so partial
            // credentials are never accepted.
            Assert.False(new Settings { UserName = "u", IsIpAddressAllowed = true }.IsValid());
            Assert.False(new Settings().IsValid());
            // Calling IsValid on a null reference returns false instead of throwing.
            Assert.False(((IResearchAndLearningSettings)null).IsValid());
        }

        [Fact]
        public void IsValid_AddressAllowedThroughTheComInterface()
        {
            IResearchAndLearningSettings settings = new ResearchAndLearningSettings();
            // Setting the value through the interface's PropertyInfo reaches the implementation
            // the same way an interface-based caller does.
            typeof(IResearchAndLearningSettings).GetProperty("IsIpAddressAllowed").SetValue(settings, true);  // as a COM client sets it

            Assert.True(settings.IsValid());
        }
    }
}
