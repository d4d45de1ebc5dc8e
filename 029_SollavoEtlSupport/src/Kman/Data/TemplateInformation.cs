/*
 * Holds a template's id, name, namespaces and binding paths keyed by PathKey, with two lookups
 * that differ in how a missing key is reported.
 */
using Sollavo.Core;
using System.Collections.Generic;

namespace Sollavo.Etl.Support.Kman.Data
{
    public class TemplateInformation
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public IEnumerable<NamespaceInfo> Namespaces { get; set; }

        public IDictionary<PathKey, TemplateBindingPathInformation> Paths { get; set; }

        public bool TryGetPath(PathKey key, out TemplateBindingPathInformation path)
        {
            return Paths.TryGetValue(key, out path);
        }

        /// <summary>
        /// Unlike TryGetPath, a missing key yields a failed Result whose message includes the key.
        /// </summary>
        public Result<TemplateBindingPathInformation> GetPath(PathKey key)
        {
            TemplateBindingPathInformation path;
            if (!Paths.TryGetValue(key, out path))
            {
                return Result.Failure<TemplateBindingPathInformation>("Unable to find path for Key {0}".FormatWith(key));
            }

            return Result.Success(path);
        }
    }
}
