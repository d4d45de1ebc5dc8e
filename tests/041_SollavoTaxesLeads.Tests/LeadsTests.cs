/*
 * Checks how ILeadsDataSupply collects client, state and device data, and how TwLeadsProducer
 * turns a LorviLinLeadsDataProvider's entries into JSON. The JSON is either written to the file
 * named with the data or, through TwLeadsContractResolver, returned as text. The tests pin the
 * per-list state limits, null handling in each output and the need for a file name.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sollavo.Taxes.Leads;
using Xunit;

namespace SollavoTaxesLeads.Tests
{
    public class LeadsTests
    {
        /// <summary>
        /// Shared starting data: client, year, one full-year resident state (IL) and one device,
        /// which tests then add to.
        /// </summary>
        static ILeadsDataSupply Supply()
        {
            var supply = new DefaultLeadsDataSupplyFactory().CreateLeadsDataSupply();
            supply.clientID = "C1002";
            supply.TaxProductYear = 2026;
            supply.AddFullYearResidentState("IL");
            supply.AddDeviceInfoInstance(new DeviceInfoInstance { IPAddress = "192.0.2.10", DeviceID = "DEV-0042" });
            return supply;
        }

        [Fact]
        public void ProduceWritesTheLeadsFile()
        {
            var path = Path.GetTempFileName();
            try
            {
                var provider = new LorviLinLeadsDataProvider();
                // The path goes in with the data, and Produce without a resolver writes the JSON
                // to that path.
                provider.AddLeadsData(path, Supply());
                new TwLeadsProducer().Produce(provider);

                var json = JObject.Parse(File.ReadAllText(path));
                Assert.Equal("C1002", (string)json["clientID"]);
                Assert.Equal(2026, (int)json["TaxProductYear"]);
                Assert.Equal("IL", (string)json["ResidentStates"][0]);
                Assert.Equal("DEV-0042", (string)json["DevicesInfo"][0]["DeviceID"]);
                // Null and default values stay out of the file.
                Assert.Null(json["taxProduct"]);
                Assert.Null(json["PartYearStates"]);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void TextOutputKeepsNullsAndReadsBackDevices()
        {
            var provider = new LorviLinLeadsDataProvider();
            provider.AddLeadsData("leads.json", Supply());
            // With the resolver, Produce returns the JSON text and keeps null members instead of
            // dropping them.
            var json = new TwLeadsProducer().Produce(provider, TwLeadsContractResolver.Instance);

            Assert.Equal(JTokenType.Null, JObject.Parse(json)["PartYearStates"].Type);
            // Reading the text back gives DeviceInfoInstance objects, so the device list
            // round-trips with its concrete type.
            var back = JsonConvert.DeserializeObject<LeadsDataSupply>(json);
            Assert.IsType<DeviceInfoInstance>(back.DevicesInfo[0]);
            Assert.Equal("192.0.2.10", back.DevicesInfo[0].IPAddress);
        }

        [Fact]
        public void StatesPastTheLimitAreDropped()
        {
            var supply = Supply();
            // Resident states hold only one entry, so both this add and the next are dropped after
            // IL.
            supply.AddFullYearResidentState("WI");
            supply.AddFullYearResidentState("");
            foreach (var state in new[] { "IN", "MO", "KY", "IA", "MI", "OH" })
            {
                supply.AddNonResidentState(state);
                supply.AddPartYearResidentState(state);
            }

            Assert.Equal(new[] { "IL" }, supply.ResidentStates);
            Assert.Equal(new[] { "IN", "MO", "KY", "IA", "MI" }, supply.NonResidentStates);
            Assert.Equal(new[] { "IN", "MO", "KY" }, supply.PartYearStates);
        }

        [Fact]
        public void DataNeedsAFileName()
        {
            var provider = new LorviLinLeadsDataProvider();
            // An empty file name is accepted when added but makes Produce throw, even in the
            // overload that returns text.
            provider.AddLeadsData("", Supply());
            Assert.Throws<ArgumentNullException>(() => new TwLeadsProducer().Produce(provider, TwLeadsContractResolver.Instance));
        }
    }
}
