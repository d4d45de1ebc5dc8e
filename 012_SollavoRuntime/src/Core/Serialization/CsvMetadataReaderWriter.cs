using System.Collections.Generic;
using System.IO;
using System.Text;
using Sollavo.Core.Metadata;

namespace Sollavo.Core.Serialization
{
    /// <summary>
    /// Reads a CSV file into one metadata set a row. The first row names the columns; a column's
    /// key is the prefix followed by its name (a name that already starts with the prefix is kept
    /// as it is). An empty cell sets no value. Fields may be quoted, with "" for a quote.
    /// </summary>
    public static class CsvMetadataReaderWriter
    {
        public static IEnumerable<IMetadata> ReadMetadata(string filename, string prefix)
        {
            var result = new List<IMetadata>();
            using (var reader = new StreamReader(filename))
            {
                var header = reader.ReadLine();
                if (header == null)
                {
                    return result;
                }
                var keys = new List<MetadataKey>();
                foreach (var name in SplitLine(header))
                {
                    var keyName = name.Trim();
                    keys.Add(new MetadataKey { Name = keyName.StartsWith(prefix) ? keyName : prefix + keyName, IntrinsicType = typeof(string), PersistValue = true });
                }
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0) continue;
                    var metadata = new ListMetadata<Values.Variant>();
                    var fields = SplitLine(line);
                    for (int i = 0; i < fields.Count && i < keys.Count; i++)
                    {
                        if (fields[i].Length > 0)
                        {
                            metadata.SetValue(keys[i], fields[i]);
                        }
                    }
                    result.Add(metadata);
                }
            }
            return result;
        }

        private static List<string> SplitLine(string line)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { field.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else field.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { fields.Add(field.ToString()); field.Clear(); }
                else field.Append(c);
            }
            fields.Add(field.ToString());
            return fields;
        }
    }
}
