/*
 * Describes how one module and efile kind map to a target, together with its binding names, schema
 * names and options. Create splits the semicolon-separated name lists and supplies an empty
 * Options when none is given. The private constructor copies both lists and derives Key through
 * ToKey.
 */
using System.Collections.Generic;

namespace Sollavo.Etl.Support.Lorvilin.Configuration
{
    public class ModuleMapEntry
    {
        private ModuleMapEntry(
            string moduleName,
            string efileKind,
            string targetName,
            IEnumerable<string> bindingNames,
            IEnumerable<string> schemaNames,
            Options options)
        {
            Key = ToKey(moduleName, efileKind);
            ModuleName = moduleName;
            EfileKind = efileKind;
            TargetName = targetName;
            BindingNames = new List<string>(bindingNames);
            SchemaNames = new List<string>(schemaNames);
            Options = options;
        }

        public string Key { get; private set; }
        public string ModuleName { get; private set; }
        public string EfileKind { get; private set; }
        public string TargetName { get; private set; }
        public IEnumerable<string> BindingNames { get; private set; }
        public IEnumerable<string> SchemaNames { get; private set; }
        public Options Options { get; private set; }

        public static ModuleMapEntry Create(
            string moduleName,
            string efileKind,
            string targetName,
            string bindingNames,
            string schemaNames,
            Options options = null)
        {
            // Split keeps empty pieces: "a;b" gives a and b, "a;" gives a plus an empty name, and
            // "" gives one empty name. A null list string throws NullReferenceException here.
            var bindings = bindingNames.Split(new[] { ';' });
            var schemas = schemaNames.Split(new[] { ';' });

            return new ModuleMapEntry(moduleName, efileKind, targetName, bindings, schemas, options ?? new Options());
        }

        /// <summary>
        /// Module Payroll with kind DEFAULT gives the key Payroll.DEFAULT, which is the string
        /// ModuleMap is keyed by.
        /// </summary>
        public static string ToKey(string moduleName, string efileKind)
        {
            return $"{moduleName}.{efileKind}";
        }
    }
}
