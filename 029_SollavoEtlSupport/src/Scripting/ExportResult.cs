/*
 * Outcome record for one export, named by its source and name. It starts with IsError false and an
 * empty message list, and BindingPoolDataSlotProcessor appends duplicate-slot reports to that
 * list.
 */
using System.Collections.Generic;

namespace Sollavo.Etl.Support.Scripting
{
    public class ExportResult
    {
        public ExportResult(
            string source,
            string name)
        {
            Source = source;
            Name = name;
            IsError = false;
            Messages = new List<string>();
        }

        public string Source { get; private set; }
        public string Name { get; private set; }
        public bool IsError { get; set; }
        public IList<string> Messages { get; set; }
    }
}
