// DesktopHost commands for 029_SollavoEtlSupport: the repositories RepositoryFactory makes for the
// mapping scripts, and BindingPoolDataSlotProcessor, which points a binding pool's destinations at
// the slots of an e-file schema (run on examples/030_SollavoEtlLorviLin/Control).
using System;
using System.IO;
using System.Linq;
using Sollavo.Etl;
using Sollavo.Etl.Processing;
using Sollavo.Etl.Storage;
using Sollavo.Etl.Support.Mapping;
using Sollavo.Etl.Support.Scripting;

namespace DesktopHost
{
    public static class SollavoEtlSupportCommands
    {
        /// <summary>EtlSchemaSlots schemas-folder schema-name: the slots the schema offers, as the slot repository of
        /// the Schema provider reads them from the manifest's zip.</summary>
        public static int EtlSchemaSlots(string[] args)
        {
            var slots = RepositoryFactory.CreateFileSystemRepository<IItemRepository<string, IDataSlotPool>>(
                RepositoryKind.Slot, RepositoryProvider.Schema, Path.GetFullPath(args[0]));
            foreach (var slot in slots.GetItem(args[1]).Items)
                Console.WriteLine(slot + (slot.LastSegment.HasMetadata ? " (" + string.Join(", ", slot.LastSegment.Metadata.Select(m => m.MetadataType.Name)) + ")" : ""));
            return 0;
        }

        /// <summary>EtlModuleSlots module-folder: the slots (package:module:form:entry) of the module's form files,
        /// as the slot repository of the Kman provider reads them.</summary>
        public static int EtlModuleSlots(string[] args)
        {
            var slots = RepositoryFactory.CreateFileSystemRepository<IItemRepository<string, IDataSlotPool>>(
                RepositoryKind.Slot, RepositoryProvider.Kman, Path.GetFullPath(args[0]));
            foreach (var key in slots.Keys)
                foreach (var slot in slots.GetItem(key).Items)
                    Console.WriteLine(string.Join(":", slot.Segments.Select(s => s.Id))
                        + (slot.Segments.Any(s => s.SupportsMultipleCopies()) ? " (form repeats)" : ""));
            return 0;
        }

        /// <summary>EtlModuleBindings module-folder: the binding pool of each e-file template of the module (its
        /// template file and the bindings of its form files), as the binding repository of the Kman provider
        /// builds them.</summary>
        public static int EtlModuleBindings(string[] args)
        {
            var bindings = RepositoryFactory.CreateFileSystemRepository<IItemRepository<string, IBindingPool>>(
                RepositoryKind.Binding, RepositoryProvider.Kman, Path.GetFullPath(args[0]));
            foreach (var key in bindings.Keys)
                foreach (var binding in bindings.GetItem(key).Items)
                    Console.WriteLine("{0}: {1} -> {2}", key, string.Join(":", binding.Source.Segments.Select(s => s.Id)), binding.Destination);
            return 0;
        }

        /// <summary>EtlResolveBindings schemas-folder bindings-folder pool-name schema-name: each binding of the pool
        /// with its destination resolved to the schema's slot, or the processor's messages.</summary>
        public static int EtlResolveBindings(string[] args)
        {
            var slots = RepositoryFactory.CreateFileSystemRepository<IItemRepository<string, IDataSlotPool>>(
                RepositoryKind.Slot, RepositoryProvider.Schema, Path.GetFullPath(args[0]));
            var bindings = RepositoryFactory.CreateFileSystemRepository<IItemRepository<string, IBindingPool>>(
                RepositoryKind.Binding, RepositoryProvider.EtlTarget, Path.GetFullPath(args[1]));
            var item = new ExportResult(args[1], args[2]);
            var result = RepositoryFactory.CreateDataSlotProcessor(slots).Process(item, bindings.GetItem(args[2]), args[3]);
            if (!result.IsSuccess)
            {
                Console.WriteLine("failed: " + string.Join(Environment.NewLine, new[] { result.Reason }.Concat(item.Messages)));
                return 1;
            }
            foreach (var binding in result.Value.Items)
                Console.WriteLine("{0} -> {1}", binding.Source, binding.Destination);
            return 0;
        }
    
        /// <summary>EtlMappingCommand port command-type object-type text: the mapping tool's command sent through
        /// HttpCommandClient to an HttpCommandServer on 127.0.0.1:port, and what the server's processor receives.</summary>
        public static int EtlMappingCommand(string[] args)
        {
            var uri = "http://127.0.0.1:" + args[0];
            var received = new System.Threading.ManualResetEvent(false);
            CommandProcessor.ProcessReceivedCommand = (sender, e) =>
            {
                Console.WriteLine("received {0} {1}: {2}", e.Command, e.Object, e.CommandString);
                received.Set();
            };
            var server = new HttpCommandServer(uri);
            server.StartServer();
            try
            {
                new HttpCommandClient(uri + "/Command").ProcessCommand(null,
                    new CommandEventArgs(args[3], (CommandTypes)Enum.Parse(typeof(CommandTypes), args[1]), (CommandObjects)Enum.Parse(typeof(CommandObjects), args[2])));
                return received.WaitOne(10000) ? 0 : 1;
            }
            finally
            {
                server.StopServer();
            }
        }
    }
}
