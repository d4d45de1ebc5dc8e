using System.IO;
using System.Linq;
using System.Xml.Linq;
using Sollavo.Core.Values;
using Sollavo.Etl.Processing;

namespace Sollavo.Etl.IO.Xml
{
    /// <summary>
    /// Reads a binding pool file: &lt;BindingPool Name="..."&gt; with one
    /// &lt;Binding Source="..." Destination="..." Repeats="2"/&gt; per binding, each side read by its
    /// parser; Repeats lists the destination segments (0-based) that the schema lets repeat.
    /// </summary>
    public class XmlBindingPoolReader : IPoolReader<IBindingPool>
    {
        private readonly IDataSlotParser _sourceParser;
        private readonly IDataSlotParser _destinationParser;

        public XmlBindingPoolReader(IDataSlotParser sourceParser, IDataSlotParser destinationParser)
        {
            _sourceParser = sourceParser;
            _destinationParser = destinationParser;
        }

        public IBindingPool Read(Stream stream)
        {
            var root = XElement.Load(stream);
            var pool = new BindingPool((string)root.Attribute("Name"));
            foreach (var e in root.Elements("Binding"))
            {
                var destination = DataSlot.Parse((string)e.Attribute("Destination"), _destinationParser);
                foreach (var i in ((string)e.Attribute("Repeats") ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    destination[int.Parse(i)].Metadata.SetValue(StandardMetadata.DataSlotSegmentAllowsMultiple, Variant.Create(true));
                pool.Add(new Binding(DataSlot.Parse((string)e.Attribute("Source"), _sourceParser), destination));
            }
            return pool;
        }
    }

    /// <summary>
    /// Writes a binding pool in the form <see cref="XmlBindingPoolReader"/> reads.
    /// </summary>
    public class XmlBindingPoolWriter : IPoolWriter<IBindingPool>
    {
        public void Write(Stream stream, IBindingPool pool)
        {
            new XElement("BindingPool", new XAttribute("Name", pool.Name ?? string.Empty),
                pool.Items.Select(b => new XElement("Binding",
                    new XAttribute("Source", b.Source.ToString()),
                    new XAttribute("Destination", b.Destination.ToString()),
                    b.Destination.GetCardinalityJunctionSegmentIndexes().Any()
                        ? new XAttribute("Repeats", string.Join(" ", b.Destination.GetCardinalityJunctionSegmentIndexes()))
                        : null))).Save(stream);
        }
    }

    /// <summary>
    /// Reads a slot pool file: &lt;DataSlotPool Name="..."&gt; with one &lt;Slot&gt;A/B&lt;/Slot&gt;
    /// per slot.
    /// </summary>
    public class XmlDataSlotPoolReader : IPoolReader<IDataSlotPool>
    {
        public IDataSlotPool Read(Stream stream)
        {
            var root = XElement.Load(stream);
            var pool = new DataSlotPool((string)root.Attribute("Name"));
            root.Elements("Slot").Select(e => DataSlot.Parse(e.Value)).ToList().ForEach(pool.Add);
            return pool;
        }
    }

    /// <summary>
    /// Writes a slot pool in the form <see cref="XmlDataSlotPoolReader"/> reads.
    /// </summary>
    public class XmlDataSlotPoolWriter : IPoolWriter<IDataSlotPool>
    {
        public void Write(Stream stream, IDataSlotPool pool)
        {
            new XElement("DataSlotPool", new XAttribute("Name", pool.Name ?? string.Empty),
                pool.Items.Select(s => new XElement("Slot", s.ToString()))).Save(stream);
        }
    }
}
