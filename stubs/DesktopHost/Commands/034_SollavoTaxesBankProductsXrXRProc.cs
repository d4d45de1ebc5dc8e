using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sollavo.Taxes.BankProducts.Xr.XRProcessor;

namespace DesktopHost
{
    public static class XrCommands
    {
        /// <summary>SendReturnCopy XRConfig.xml return.txt: return.txt holds form|entry|type|value lines (type s, i, d or b).</summary>
        public static int SendReturnCopy(string[] args)
        {
            var binder = new FileReturnBinder(args[1]);
            // The desktop user answers each message box with OK; its text is printed.
            var user = new Timer { Interval = 200 };
            user.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                {
                    var text = Screens.MessageText(form) ?? form.Text;
                    Console.WriteLine("MessageBox: " + text);
                    form.Close();
                }
            };
            user.Start();
            IXRProcessor processor = new RCXRProcessor();
            bool sent = processor.Process(args[0], binder, false);
            user.Stop();
            Console.WriteLine("Process: " + sent);
            foreach (var written in binder.Written)
                Console.WriteLine("Written: " + written);
            return sent ? 0 : 1;
        }

        /// <summary>The return open in the desktop program, read from a file.</summary>
        sealed class FileReturnBinder : IReturnBinderAdaptor
        {
            readonly Dictionary<string, string[]> entries = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
            public readonly List<string> Written = new List<string>();

            public FileReturnBinder(string path)
            {
                foreach (var line in File.ReadAllLines(path).Where(l => l.Length > 0 && !l.StartsWith("#")))
                {
                    var f = line.Split(new[] { '|' }, 4);
                    entries[f[0] + "|" + f[1]] = f;
                }
            }

            string[] Entry(string form, string entry) { return entries[form + "|" + entry]; }
            string Value(string form, string entry) { return Entry(form, entry)[3]; }

            public bool GetIsEntryValueString(string formName, string entryName) { return Entry(formName, entryName)[2] == "s"; }
            public bool GetIsEntryValueNumeric(string formName, string entryName) { return "id".Contains(Entry(formName, entryName)[2]); }
            public bool GetIsEntryValueBoolean(string formName, string entryName) { return Entry(formName, entryName)[2] == "b"; }
            public string GetFormEntryValueAsString(string formName, string entryName) { return Value(formName, entryName); }
            public string GetFormEntryValueAsFormattedString(string formName, string entryName) { return Value(formName, entryName); }
            public int GetFormEntryValueAsInteger(string formName, string entryName) { return (int)double.Parse(Value(formName, entryName), CultureInfo.InvariantCulture); }
            public double GetFormEntryValueAsDouble(string formName, string entryName) { return double.Parse(Value(formName, entryName), CultureInfo.InvariantCulture); }
            public bool GetFormEntryValueAsBoolean(string formName, string entryName) { return bool.Parse(Value(formName, entryName)); }

            public EntryValueType GetEntryValueType(string formName, string entryName)
            {
                switch (Entry(formName, entryName)[2])
                {
                    case "i": return EntryValueType.tInteger;
                    case "d": return EntryValueType.tDouble;
                    case "b": return EntryValueType.tBool;
                    default: return EntryValueType.tString;
                }
            }

            public void SetEntryValueAsString(string formName, string entryName, string value) { Written.Add(formName + "|" + entryName + "=" + value); }
            public void SetEntryValueAsInteger(string formName, string entryName, int value) { Written.Add(formName + "|" + entryName + "=" + value); }
        }
    }
}
