namespace Sollavo.Core.Serialization
{
    public static class CsvWriter
    {
        /// <summary>
        /// The item in double quotes, inner quotes doubled; a null item is empty.
        /// </summary>
        public static string QuotedItem(string item)
        {
            return item == null ? string.Empty : "\"" + item.Replace("\"", "\"\"") + "\"";
        }
    }
}
