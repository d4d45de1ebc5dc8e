using System;
using System.IO;
using Sollavo.Taxes.Leads;

namespace DesktopHost
{
    public static class LeadsCommands
    {
        /// <summary>ProduceLeads leads.txt out.json: leads.txt holds Name=value lines (fields, ResidentState, PartYearState, NonResidentState, Device=ip|id|time|port).</summary>
        public static int ProduceLeads(string[] args)
        {
            ILeadsDataSupply supply = new DefaultLeadsDataSupplyFactory().CreateLeadsDataSupply();
            foreach (var pair in Program.Pairs(args[0]))
            {
                string name = pair.Key, value = pair.Value;
                if (name == "ResidentState") supply.AddFullYearResidentState(value);
                else if (name == "PartYearState") supply.AddPartYearResidentState(value);
                else if (name == "NonResidentState") supply.AddNonResidentState(value);
                else if (name == "Device")
                {
                    var d = value.Split('|');
                    supply.AddDeviceInfoInstance(new DeviceInfoInstance { IPAddress = d[0], DeviceID = d[1], IPTimeStamp = d[2], IPPort = d[3] });
                }
                else
                    Program.Set(typeof(ILeadsDataSupply), supply, name, value);
            }
            ILeadsDataProvider provider = new LorviLinLeadsDataProvider();
            provider.AddLeadsData(args[1], supply);
            new TwLeadsProducer().Produce(provider);
            Console.WriteLine(File.ReadAllText(args[1]));
            return 0;
        }
    }
}
