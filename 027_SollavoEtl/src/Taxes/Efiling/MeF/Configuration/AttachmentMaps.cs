/*
 * Groups attachment maps by target name, ignoring case, so every map added for one target can be
 * fetched together; asking for an unknown target gives an empty sequence rather than failing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Configuration {
    public class AttachmentMaps {
        private readonly Dictionary<string, List<AttachmentMap>> _maps =
            new Dictionary<string, List<AttachmentMap>>(StringComparer.OrdinalIgnoreCase);

        public void AddMap(AttachmentMap map) {
            var list = _maps.GetOrAdd(map.TargetName, () => new List<AttachmentMap>());
            list.Add(map);
        }

        public IEnumerable<AttachmentMap> GetAllMapsForTarget(string targetName) {
            if (!_maps.TryGetValue(targetName, out var list)) {
                return Enumerable.Empty<AttachmentMap>();
            }
            // Returns the stored list itself, not a copy.
            return list;
        }

        public bool HasMapsForTarget(string targetName) => _maps.ContainsKey(targetName);
    }
}
