/*
 * Describes one module map entry, keyed by module name and efile kind. Entries are built only
 * through Create, which splits semicolon-separated binding and schema name lists.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Etl.LorviLin.Internal.Configuration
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
            // The name sequences are copied into new lists.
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


        /// <summary>
        /// Example: Create("US", "DEFAULT", "T", "A;B", "S") gives key US.DEFAULT, bindings A and
        /// B, schema S and a new default Options.
        /// </summary>
        public static ModuleMapEntry Create(
            string moduleName,
            string efileKind,
            string targetName,
            string bindingNames,
            string schemaNames,
            Options options = null)
        {
            // Splitting always yields at least one name. An empty string becomes a single empty
            // name, and a null string throws.
            var binding = bindingNames.Split(';');

            var schemas = schemaNames.Split(';');

            return new ModuleMapEntry(
                moduleName,
                efileKind,
                targetName,
                binding,
                schemas,
                options ?? new Options());
        }

        public static string ToKey(string moduleName, string efileKind)
        {
            // GetBindingPool builds its lookup key in this same module.kind form.
            return String.Format("{0}.{1}", moduleName, efileKind);
        }
    }
}
