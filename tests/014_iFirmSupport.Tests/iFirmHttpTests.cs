/*
 * Runs an iFirm HTTP client against a local iFirmServer that accepts one consumer key and API key.
 * The client's concrete type is found by reflection and built with its non-public constructor.
 * CreateiFirmHttp must connect before Create is called. The last test checks the Contact's derived
 * name, its TIN forms and its equality without a server.
 */
using System;
using System.Configuration;
using System.Linq;
using iFirmService;
using Xunit;

namespace iFirmSupport.Tests
{
    public class iFirmHttpTests
    {
        const string ConsumerKey = "consumer01", ApiKey = "0123456789ABCDEF0123456789abcdef";

        /// <summary>
        /// The app setting has a leading colon removed, so ":8080" gives 8080; a missing setting
        /// makes TrimStart throw.
        /// </summary>
        static int Port => int.Parse(ConfigurationManager.AppSettings["iFirmDomain"].TrimStart(':'));

        static IiFirmHttp NewFirm()
        {
            // The type is picked by its GUID, and Single throws unless exactly one type in the
            // assembly matches.
            var type = typeof(IiFirmHttp).Assembly.GetTypes().Single(t => t.GUID == new Guid("72CA6BFF-57FF-4E35-9658-1FD4C28FB6A3"));
            // Passing true lets Activator use a non-public parameterless constructor.
            return (IiFirmHttp)Activator.CreateInstance(type, true);
        }

        static Contact Jane() => new Contact { EntityType = "Individual", FirstName = "Jane", LastName = "Citizen", Ssn = "123-45-6789", Address = "1 Main Street" };

        [Fact]
        public void CreateAddsTheContactOnceAndThenReportsItExists()
        {
            using (new iFirmServer(Port, ConsumerKey, ApiKey))
            {
                var firm = NewFirm();
                Assert.True(firm.CreateiFirmHttp("127.0.0.1", ConsumerKey, ApiKey));
                Assert.Equal(CreateStatus.Successful, firm.Create(Jane()));
                // Sending the same contact a second time gives AlreadyExists instead of a
                // duplicate.
                Assert.Equal(CreateStatus.AlreadyExists, firm.Create(Jane()));
                Assert.Equal(CreateStatus.Error, firm.Create(new Contact { EntityType = "Individual" }));
            }
        }

        [Fact]
        public void WrongCredentialsOrNoSiteFailTheConnection()
        {
            using (new iFirmServer(Port, ConsumerKey, ApiKey))
                Assert.False(NewFirm().CreateiFirmHttp("127.0.0.1", "other", ApiKey));
            // The server was disposed after the previous line, so no site answers and the
            // connection reports false without throwing.
            Assert.False(NewFirm().CreateiFirmHttp("127.0.0.1", ConsumerKey, ApiKey));
            // An empty consumer key throws ArgumentException instead of returning false.
            Assert.Throws<ArgumentException>(() => NewFirm().CreateiFirmHttp("127.0.0.1", "", ApiKey));
        }

        [Fact]
        public void ContactDerivesNameAndFormatsTinByEntityType()
        {
            var jane = Jane();
            Assert.Equal("Jane Citizen", jane.Name);
            Assert.Equal("123456789", jane.Tin);
            Assert.Equal("123-45-6789", jane.FormattedTin);
            var company = new Contact { EntityType = "Company", Ein = "12-3456789", FirstName = "Jane" };
            Assert.Null(company.Name);
            Assert.Equal("12-3456789", company.FormattedTin);
            // Equality holds here even though Id differs and the SSN has no dashes, so the
            // comparison does not depend on those two values.
            Assert.Equal(Jane(), new Contact { EntityType = "Individual", FirstName = "Jane", LastName = "Citizen", Ssn = "123456789", Address = "1 Main Street", Id = 5 });
        }
    }
}
