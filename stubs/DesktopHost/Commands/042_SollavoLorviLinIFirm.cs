using System;
using System.Collections.Generic;
using System.IO;
using Sollavo.LorviLin.IFirm;
using Sollavo.LorviLin.IFirm.Model;

namespace DesktopHost
{
    /// <summary>
    /// iFirm contact sync, client portal and invoices as the desktop program runs them: a TwSettings filled
    /// from SETTINGS.txt (Name=value lines of ITwSettings; MapFilePath is taken beside the file),
    /// and for the sync the open return, an ITaxReturnBinder read from RETURN.txt
    /// (PackageTypeStr=..., then Form name|Entry name=value lines).
    /// </summary>
    public static class SollavoLorviLinIFirmCommands
    {
        /// <summary>IFirmContactExists SETTINGS.txt TIN</summary>
        public static int IFirmContactExists(string[] args)
        {
            ITwSyncService sync = new TwSyncService();
            sync.Initialize(ReadSettings(args[0]));
            Console.WriteLine("exists: " + sync.ContactExists(args[1]));
            return 0;
        }

        /// <summary>IFirmSyncOnOpen SETTINGS.txt RETURN.txt: the return's entries after the sync from iFirm.</summary>
        public static int IFirmSyncOnOpen(string[] args)
        {
            ITwSyncService sync = new TwSyncService();
            sync.Initialize(ReadSettings(args[0]));
            var binder = new TaxReturnBinder(args[1]);
            sync.SyncOnOpen(binder);
            binder.Print();
            return 0;
        }

        /// <summary>IFirmSyncOnClose SETTINGS.txt RETURN.txt: sends the return's contacts to iFirm.</summary>
        public static int IFirmSyncOnClose(string[] args)
        {
            ITwSyncService sync = new TwSyncService();
            sync.Initialize(ReadSettings(args[0]));
            sync.SyncOnClose(new TaxReturnBinder(args[1]));
            Console.WriteLine("synced");
            return 0;
        }

        /// <summary>IFirmPortalEnabled SETTINGS.txt</summary>
        public static int IFirmPortalEnabled(string[] args)
        {
            IDocumentService documents = new DocumentServiceFactory().Create(ReadSettings(args[0]), new OAuthFactory());
            Console.WriteLine("portal enabled: " + documents.IsDocumentPortalEnabled());
            return 0;
        }

        /// <summary>IFirmUploadDocument SETTINGS.txt TIN FILE.pdf: uploads the PDF to the contact's portal folder.</summary>
        public static int IFirmUploadDocument(string[] args)
        {
            IDocumentService documents = new DocumentServiceFactory().Create(ReadSettings(args[0]), new OAuthFactory());
            int contactId = documents.GetContactId(args[1]);
            Console.WriteLine("contact id: " + contactId);
            documents.UploadDocument(contactId, args[2]);
            Console.WriteLine("uploaded " + args[2]);
            return 0;
        }

        /// <summary>
        /// IFirmSendInvoice SETTINGS.txt RETURN.txt ITEMS.txt: sends the invoice of ITEMS.txt (Description=amount
        /// lines) to SETTINGS.txt's InvoiceUrl, with its ApiKey, SiteUrl, ProxyUrl, ConsumerKey and UseProxy.
        /// </summary>
        public static int IFirmSendInvoice(string[] args)
        {
            string invoiceUrl;
            ITwSettings settings = ReadSettings(args[0], out invoiceUrl);
            IInvoiceItemCollection items = new InvoiceItemCollection();
            foreach (var pair in Program.Pairs(args[2]))
                items.Add(new InvoiceItem { Description = pair.Key, Amount = pair.Value });
            ITWInvoice invoice = new TWInvoice();
            bool sent = invoice.SendInvoice(items, invoiceUrl, new TaxReturnBinder(args[1]), settings.ApiKey, settings.SiteUrl, settings.ProxyUrl, settings.ConsumerKey, settings.UseProxy);
            Console.WriteLine("invoice sent: " + sent + " (" + items.Count + " items)");
            return sent ? 0 : 1;
        }

        /// <summary>IFirmInvoiceHelp: the invoice screen's Help button.</summary>
        public static int IFirmInvoiceHelp(string[] args)
        {
            System.Windows.Input.ICommand help = new InvoiceHelpCommand();
            if (help.CanExecute(null))
                help.Execute(null);
            return 0;
        }

        static ITwSettings ReadSettings(string path)
        {
            string invoiceUrl;
            return ReadSettings(path, out invoiceUrl);
        }

        /// <summary>The settings of ITwSettings, and InvoiceUrl (the invoice's address, which ITwSettings lacks).</summary>
        static ITwSettings ReadSettings(string path, out string invoiceUrl)
        {
            ITwSettings settings = new TwSettings();
            invoiceUrl = null;
            foreach (var pair in Program.Pairs(path))
            {
                if (pair.Key == "InvoiceUrl")
                    invoiceUrl = pair.Value;
                else if (pair.Key == nameof(ITwSettings.MapFilePath))
                    settings.MapFilePath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), pair.Value);
                else
                    Program.Set(typeof(ITwSettings), settings, pair.Key, pair.Value);
            }
            return settings;
        }

        /// <summary>The open return as the desktop program hands it in: its entries by form and entry name.</summary>
        sealed class TaxReturnBinder : ITaxReturnBinder
        {
            readonly Dictionary<string, string> entries = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            public TaxReturnBinder(string path)
            {
                foreach (var pair in Program.Pairs(path))
                {
                    if (pair.Key == nameof(PackageTypeStr))
                        PackageTypeStr = pair.Value;
                    else
                        entries[pair.Key] = pair.Value;
                }
            }

            public string PackageTypeStr { get; }

            public FormEntry GetFormEntry(string formName, int formCopy, string entryName, int entryCopy)
            {
                string value;
                return entries.TryGetValue(formName + "|" + entryName, out value)
                    ? new FormEntry { FormName = formName, FormCopy = formCopy, EntryName = entryName, EntryCopy = entryCopy, Value = value }
                    : null;
            }

            public void SetFormEntry(string formName, int formCopy, string entryName, int entryCopy, string value)
            {
                entries[formName + "|" + entryName] = value;
            }

            public void Print()
            {
                foreach (var entry in entries)
                    Console.WriteLine(entry.Key + "=" + entry.Value);
            }
        }
    }
}
