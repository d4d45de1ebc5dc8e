namespace Sollavo.Etl
{
    /// <summary>
    /// A named fact a session reports about its run (e.g. the schema version written).
    /// </summary>
    public class ReportItem
    {
        public ReportItem(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }

        public static ReportItem Create(string name, object value)
        {
            return new ReportItem(name, value);
        }
    }
}
