using System;
using System.Linq;
using iFirmSupport;

namespace DesktopHost
{
    public static class iFirmCommands
    {
        /// <summary>iFirmCreate contact.txt site consumerKey apiKey: contact.txt holds Name=value lines of IContact.</summary>
        public static int iFirmCreate(string[] args)
        {
            IContact contact = new Contact();
            foreach (var pair in Program.Pairs(args[0]))
                Program.Set(typeof(IContact), contact, pair.Key, pair.Value);
            // The desktop program creates the COM class by its class id.
            var type = typeof(IiFirmHttp).Assembly.GetTypes().Single(t => t.GUID == new Guid("72CA6BFF-57FF-4E35-9658-1FD4C28FB6A3"));
            var firm = (IiFirmHttp)Activator.CreateInstance(type, true);
            var connected = firm.CreateiFirmHttp(args[1], args[2], args[3]);
            Console.WriteLine("CreateiFirmHttp: " + connected);
            if (!connected)
                return 1;
            var status = firm.Create(contact);
            Console.WriteLine("Create: " + status);
            return status == CreateStatus.Successful ? 0 : 1;
        }
    }
}
