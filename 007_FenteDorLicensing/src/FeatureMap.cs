using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace FenteDor.Licensing
{
    /// <summary>
    /// Names the features of a licence: each feature of the map file is one bit of a licence's
    /// feature state data (bit 0 is the lowest bit of the first byte).
    /// The file: &lt;FeatureMap&gt;&lt;Feature Name="..." Bit="0" /&gt;...&lt;/FeatureMap&gt;
    /// </summary>
    [Serializable]
    public class FeatureMap
    {
        private Dictionary<string, int> _features = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        public byte[] StateData { get; set; }

        public static FeatureMap Load(FileInfo file)
        {
            var map = new FeatureMap();
            foreach (var feature in XDocument.Load(file.FullName).Root.Elements("Feature"))
            {
                map._features.Add((string)feature.Attribute("Name"), (int)feature.Attribute("Bit"));
            }
            return map;
        }

        public bool IsFeatureEnabled(string featureName)
        {
            int bit;
            if (StateData == null || !_features.TryGetValue(featureName, out bit) || bit / 8 >= StateData.Length)
            {
                return false;
            }
            return (StateData[bit / 8] & (1 << (bit % 8))) != 0;
        }
    }
}
