// Stand-in for the Crystal Reports engine (CrystalDecisions.CrystalReports.Engine). A report file
// here is a plain XML layout, not a Crystal .rpt:
//   <Report title="..." leftMargin="0" topMargin="0">
//     <Parameter name="..."/>  <Table name="..."/>
//     <Section name="...">text with {?Parameter} fields</Section>
//     <Section name="..." table="...">text with {Column} fields, once for each row of that table of the data source</Section>
//   </Report>
// Render gives the text of the sections that are not suppressed; PrintToPrinter writes it to
// standard output under a "printer:" line, as this machine has no printers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : IDisposable
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        DataSet dataSource;

        public bool IsLoaded { get; private set; }
        public string FileName { get; private set; } = string.Empty;
        /// <summary>
        /// Always false in this stub, unlike the engine, where it tells whether the loaded report
        /// was saved with data.
        /// </summary>
        public bool HasSavedData => false;
        public Database Database { get; private set; } = new Database();
        public SummaryInfo SummaryInfo { get; private set; } = new SummaryInfo();
        public PrintOptions PrintOptions { get; private set; } = new PrintOptions();
        public ReportDefinition ReportDefinition { get; private set; } = new ReportDefinition();

        public void Load(string filename)
        {
            var report = XDocument.Load(filename).Root;
            Close();
            FileName = filename;
            SummaryInfo.ReportTitle = (string)report.Attribute("title") ?? string.Empty;
            PrintOptions.PageMargins = new PageMargins((int?)report.Attribute("leftMargin") ?? 0, (int?)report.Attribute("topMargin") ?? 0, 0, 0);
            foreach (var p in report.Elements("Parameter"))
                parameters[(string)p.Attribute("name")] = null;
            Database.Tables.AddRange(report.Elements("Table").Select(t => new Table()));
            ReportDefinition.Sections.AddRange(report.Elements("Section").Select(s => new Section { Name = (string)s.Attribute("name"), TableName = (string)s.Attribute("table"), Text = s.Value }));
            IsLoaded = true;
        }

        /// <summary>
        /// Does nothing in this stub, unlike the engine, whose Refresh reloads the report's data
        /// from its source.
        /// </summary>
        public void Refresh()
        {
        }

        /// <summary>Throws for a name that the report does not declare, as the engine does.</summary>
        public void SetParameterValue(string name, object value)
        {
            if (!parameters.ContainsKey(name))
                throw new ArgumentException("Invalid parameter field name: " + name + " (" + Path.GetFileName(FileName) + ")");
            parameters[name] = value;
        }

        public void SetDataSource(DataSet dataSet)
        {
            dataSource = dataSet;
        }

        public string Render()
        {
            if (!IsLoaded)
                throw new InvalidOperationException("Load report failed: no report is loaded.");
            var missing = parameters.Where(p => p.Value == null).Select(p => p.Key).ToList();
            if (missing.Count > 0)
                throw new InvalidOperationException("Missing parameter values: " + string.Join(", ", missing));
            var text = new StringBuilder();
            foreach (var section in ReportDefinition.Sections.Where(s => !s.SectionFormat.EnableSuppress))
            {
                if (section.TableName == null)
                    text.AppendLine(Regex.Replace(section.Text, @"\{\?([^}]+)\}", m => Convert.ToString(parameters[m.Groups[1].Value])));
                else if (dataSource != null && dataSource.Tables.Contains(section.TableName))
                    foreach (DataRow row in dataSource.Tables[section.TableName].Rows)
                        text.AppendLine(Regex.Replace(section.Text, @"\{([^?}][^}]*)\}", m => row.Table.Columns.Contains(m.Groups[1].Value) ? Convert.ToString(row[m.Groups[1].Value]) : string.Empty));
            }
            return text.ToString();
        }

        /// <summary>
        /// Only nCopies is used in this stub; collated and the page range are ignored, unlike the
        /// engine, which prints only the pages from startPageN to endPageN.
        /// </summary>
        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            var text = Render();
            for (int i = 0; i < nCopies; i++)
            {
                Console.WriteLine("printer: " + PrintOptions.PrinterName + " (" + SummaryInfo.ReportTitle + ")");
                Console.Write(text);
            }
        }

        public void Close()
        {
            IsLoaded = false;
            FileName = string.Empty;
            parameters.Clear();
            dataSource = null;
            Database = new Database();
            SummaryInfo = new SummaryInfo();
            PrintOptions = new PrintOptions();
            ReportDefinition = new ReportDefinition();
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class Database
    {
        public Tables Tables { get; } = new Tables();
    }

    public class Tables : IEnumerable
    {
        readonly List<Table> tables = new List<Table>();

        internal void AddRange(IEnumerable<Table> items) => tables.AddRange(items);
        public IEnumerator GetEnumerator() => tables.GetEnumerator();
    }

    public class Table
    {
        public TableLogOnInfo LogOnInfo { get; private set; } = new TableLogOnInfo();

        /// <summary>
        /// Only stores the logon info in this stub, unlike the engine, which uses it to connect the
        /// table to its database.
        /// </summary>
        public void ApplyLogOnInfo(TableLogOnInfo logOnInfo)
        {
            LogOnInfo = logOnInfo;
        }
    }

    public class SummaryInfo
    {
        public string ReportTitle { get; set; } = string.Empty;
        public string ReportAuthor { get; set; } = string.Empty;
    }

    public class PrintOptions
    {
        public string PrinterName { get; set; } = string.Empty;
        public PageMargins PageMargins { get; internal set; }

        /// <summary>
        /// Only stores the margins in this stub, and Render does not use them, unlike the engine,
        /// which lays out the printed pages with them.
        /// </summary>
        public void ApplyPageMargins(PageMargins margins)
        {
            PageMargins = margins;
        }
    }

    public class ReportDefinition
    {
        public Sections Sections { get; } = new Sections();
    }

    public class Sections : IEnumerable
    {
        readonly List<Section> sections = new List<Section>();

        internal void AddRange(IEnumerable<Section> items) => sections.AddRange(items);
        public IEnumerator GetEnumerator() => sections.GetEnumerator();
        internal IEnumerable<Section> Where(Func<Section, bool> predicate) => sections.Where(predicate);
    }

    public class Section
    {
        public string Name { get; internal set; }
        internal string TableName { get; set; }
        internal string Text { get; set; }
        public SectionFormat SectionFormat { get; } = new SectionFormat();
    }

    public class SectionFormat
    {
        public bool EnableSuppress { get; set; }
    }
}
