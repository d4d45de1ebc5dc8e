// DesktopHost commands for 030_SollavoEtlLorviLin: the e-file the ETL engine builds from binder data
// (EtlEngineFactory -> IEngineAdaptor -> ISourceConnectorAdaptor -> CreateEfile), and the reject
// lookup of its XPath mapper. The binder is the desktop program's: here it answers the slots the
// engine asks for from a file of "slot=value" lines (examples/030_SollavoEtlLorviLin/binder.txt).
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Sollavo.Etl.LorviLin;
using Sollavo.Etl;
using Sollavo.Etl.ComInterop;
using Sollavo.Etl.LorviLin.Interop;
using Sollavo.Etl.LorviLin.Internal;

namespace DesktopHost
{
    public static class SollavoEtlLorviLinCommands
    {
        /// <summary>EtlCreateEfile config.mefcfg binder.txt [module [efileKind [decorated-out.xml]]]: the e-file of the
        /// binder's return, its schema version and submission type, and the entry errors.</summary>
        public static int EtlCreateEfile(string[] args)
        {
            var module = args.Length > 2 ? args[2] : "US";
            var efileKind = args.Length > 3 ? args[3] : "DEFAULT";
            var factory = new EtlEngineFactory();
            var configuration = factory.CreateConfiguration();
            configuration.ConfigFile = Path.GetFullPath(args[0]);
            var engine = factory.CreateEngine(configuration);

            var adaptor = engine.CreateSourceConnectorAdaptor(module, efileKind);
            var wanted = adaptor.GetPoolData().Split('|');
            // The binder answers each slot the pool asks for with every copy it holds.
            var binder = File.ReadAllLines(args[1]).Where(l => l.Contains("="));
            var data = binder.Where(l => wanted.Contains(Regex.Replace(l.Substring(0, l.IndexOf('=')), @"\[[^\]]*\]", "")));
            adaptor.SetBinderData(data.Any() ? string.Join("|", data) + "|" : string.Empty);

            var result = engine.CreateEfile(module, efileKind, adaptor);
            Console.WriteLine("engine {0}, schema {1}, submission type {2}, return timestamp {3}",
                factory.EngineVersion, result.SchemaVersion, result.SubmissionType, result.ReturnTimestamp);
            Console.WriteLine(result.EfileData);
            // The desktop program reads the processor's errors late-bound, as Errors of either result class.
            var errors = (result as EtlEfileResult)?.Errors ?? (result as EtlResultAdaptor)?.Errors;
            foreach (IEtlError error in errors)
                Console.WriteLine("{0}: {1}", error.Level, error.Error);
            foreach (ILorviLinEtlError error in result.EntryErrors)
                Console.WriteLine("error at {0}: {1}", error.EntryReference, error.Message);
            if (args.Length > 4) File.WriteAllText(args[4], result.DecoratedEfileData);
            return errors.Count == 0 && result.EntryErrors.Count == 0 ? 0 : 1;
        }

        /// <summary>EtlRejectLookup config.mefcfg decorated.xml xpath value: the binder entries a reject of the e-file
        /// element at xpath points to, read from the decorated e-file EtlCreateEfile wrote.</summary>
        public static int EtlRejectLookup(string[] args)
        {
            var factory = new EtlEngineFactory();
            var configuration = factory.CreateConfiguration();
            configuration.ConfigFile = Path.GetFullPath(args[0]);
            var mapper = factory.CreateEngine(configuration).CreateXPathMapper();
            var rejects = mapper.GetElementReferences(args[2], args[3], File.ReadAllText(args[1]));
            if (rejects == null) { Console.WriteLine("no entry for " + args[2]); return 1; }
            foreach (ILorviLinRejectDetail reject in rejects)
                Console.WriteLine("{0} (value {1})", reject.EntryReference, reject.Value);
            // The same lookup the desktop program makes with the decorated e-file's path.
            var first = mapper.GetElementReference(args[2], args[3], Path.GetFullPath(args[1]));
            Console.WriteLine("first match in the file: {0}", first == null ? "none" : first.EntryReference.ToString());
            return 0;
        }
    }
}
