using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using FenteDor.Diagnostics.Core;
using FenteDor.Diagnostics.Tax;
using FenteDor.Diagnostics.Tax.SSNDiagnostics;
using Sollavo.Taxes.ElectronicFiling;

namespace DesktopHost
{
    /// <summary>
    /// Diagnose / DiagnoseIRS / DiagnoseStandalone / DiagnoseExtension binder.xml: hands the
    /// binder described by the file to LorviLinBinderDiagnostics through the desktop program's
    /// adaptors and prints the binder status, each return's e-file target and the messages.
    /// The message files (.HLP) are read from the binder's help="..." folder.
    /// </summary>
    public static class FenteDorDiagnosticsCommands
    {
        public static int Diagnose(string[] args) { return Run(args, "Diagnose"); }

        public static int DiagnoseIRS(string[] args) { return Run(args, "DiagnoseIRS"); }

        public static int DiagnoseStandalone(string[] args) { return Run(args, "DiagnoseStandalone"); }

        public static int DiagnoseExtension(string[] args) { return Run(args, "DiagnoseExtension"); }

        static int Run(string[] args, string method)
        {
            string binderFile = Path.GetFullPath(args[0]);
            string help = Path.Combine(Path.GetDirectoryName(binderFile), (string)XElement.Load(binderFile).Attribute("help") ?? "HELP");
            // The desktop program's configuration: its own settings (the SSN database's folder) and
            // the folder of the message files.
            string config = Path.GetTempFileName();
            XElement settings = XElement.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Element("appSettings");
            settings.Add(new XElement("add", new XAttribute("key", "Exclusions Path"), new XAttribute("value", help)));
            new XElement("configuration", settings).Save(config);
            var domain = AppDomain.CreateDomain(method, null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                domain.SetData("binder", binderFile);
                domain.SetData("method", method);
                domain.DoCallBack(DiagnoseInDomain); // what it throws comes back here
                return 0;
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        static void DiagnoseInDomain()
        {
            var adaptor = new BinderAdaptor(XElement.Load((string)AppDomain.CurrentDomain.GetData("binder")));
            IBinderDiagnostics diagnostics = new LorviLinBinderDiagnostics();
            ITaxBinderDiagnosticContext result;
            switch ((string)AppDomain.CurrentDomain.GetData("method"))
            {
                case "DiagnoseIRS": result = diagnostics.DiagnoseIRS(adaptor); break;
                case "DiagnoseStandalone": result = diagnostics.DiagnoseStandalone(adaptor); break;
                case "DiagnoseExtension": result = diagnostics.DiagnoseExtension(adaptor); break;
                default: result = diagnostics.Diagnose(adaptor); break;
            }
            Console.WriteLine("Binder {0} {1}: status {2}", adaptor.PackageName, adaptor.TIN, result.Status);
            for (int i = 0; i < result.ReturnCount; i++)
            {
                ITaxReturnDiagnosticContext r = result[i];
                Console.WriteLine("  return {0} {1}: target {2}, e-file status {3}, pattern form {4}", r.AgencyId, r.AgencyReturnKind, r.EFileAgencyTarget, r.EFileStatus, r.PatternFormName);
            }
            foreach (IDiagnosticMessage message in result.Results)
            {
                Console.WriteLine("  {0}: {1}{2}", message.Type, message.Message, Describe(message.Link));
            }
        }

        static string Describe(IDiagnosticLink link)
        {
            if (link is IEntryLink entry)
                return string.Format(" [{0} {1}#{2} {3}#{4} {5}]", entry.ModuleName, entry.Form.Name, entry.Form.Copy, entry.Entry.Name, entry.Entry.Copy, entry.Entry.ElementReference);
            if (link is IModuleLink module)
                return " [" + module.ModuleName + "]";
            if (link is ISSNInformation ssn)
                return string.Format("SSN {0} of {1} {2}, born {3}: issued {4}-{5} in {6}", ssn.SSN, ssn.Name, ssn.LastName, ssn.YearBorn, ssn.YearIssuedStart, ssn.YearIssuedEnd, ssn.StateIssued);
            return string.Empty;
        }

        static bool Flag(XElement e, string name) { return (bool?)e.Attribute(name) ?? false; }

        static T Enum<T>(XElement e, string name, T otherwise) where T : struct
        {
            return e.Attribute(name) == null ? otherwise : (T)System.Enum.Parse(typeof(T), (string)e.Attribute(name), true);
        }

        /// <summary>
        /// The desktop program's binder: its flags are attributes of binder, its returns return elements.
        /// </summary>
        sealed class BinderAdaptor : ITaxBinderAdaptorExtended
        {
            readonly XElement _binder;
            readonly List<ReturnAdaptor> _returns;

            public BinderAdaptor(XElement binder)
            {
                _binder = binder;
                _returns = binder.Elements("return").Select(r => new ReturnAdaptor(this, r)).ToList();
                DisplayEstimatedEntriesAsErrors = Flag(binder, "estimatedEntriesAsErrors");
            }

            XElement Return(string agencyId)
            {
                return _binder.Elements("return").FirstOrDefault(r => string.Equals((string)r.Attribute("agency"), agencyId, StringComparison.OrdinalIgnoreCase));
            }

            static void AddEntries(XElement ret, string kind, IEntryLinksCollection entries)
            {
                if (ret == null) return;
                foreach (XElement e in ret.Elements(kind))
                    entries.Add((string)e.Attribute("reference"), (string)ret.Attribute("agency"), (string)e.Attribute("form"), (int?)e.Attribute("formCopy") ?? 1, (string)e.Attribute("entry"), (int?)e.Attribute("entryCopy") ?? 1);
            }

            static void AddNumbers(XElement list, IIntegerCollection numbers)
            {
                if (list == null) return;
                foreach (string n in list.Value.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                    numbers.Add(int.Parse(n));
            }

            public bool ExclusionsAreActive(string agencyId) { return Return(agencyId)?.Element("exclusions") != null && Flag(Return(agencyId).Element("exclusions"), "active"); }
            public void CheckExclusions(string agencyId, IIntegerCollection exclusions) { AddNumbers(Return(agencyId)?.Element("exclusions"), exclusions); }
            public bool WarningsAreActive(string agencyId) { return Return(agencyId)?.Element("warnings") != null && Flag(Return(agencyId).Element("warnings"), "active"); }
            public void CheckWarnings(string agencyId, IIntegerCollection warnings) { AddNumbers(Return(agencyId)?.Element("warnings"), warnings); }
            public void CheckRestrictedEntries(string agencyId, IEntryLinksCollection entries) { AddEntries(Return(agencyId), "restricted", entries); }
            public void CheckOverriddenEntries(string agencyId, IEntryLinksCollection entries) { AddEntries(Return(agencyId), "overridden", entries); }
            public void CheckEstimatedEntries(string agencyId, IEntryLinksCollection entries) { AddEntries(Return(agencyId), "estimated", entries); }
            public void CheckActiveFormEstimatedEntries(string agencyId, IEntryLinksCollection entries) { AddEntries(Return(agencyId), "estimated", entries); }
            public bool IsFederalPaper { get { return Flag(_binder, "federalPaper"); } }
            public bool IsRegistrationValid { get { return Flag(_binder, "registrationValid"); } }
            public bool IsAuthorizationValid { get { return Flag(_binder, "authorizationValid"); } }
            public bool IsMefEnabled { get { return Flag(_binder, "mefEnabled"); } }
            public bool IsDevModeEnabled { get { return Flag(_binder, "devMode"); } }
            public bool DisplayEstimatedEntriesAsErrors { get; set; }
            public string EFIN { get { return (string)_binder.Attribute("efin") ?? string.Empty; } }
            public string PackageName { get { return (string)_binder.Attribute("package"); } }
            public string TIN { get { return (string)_binder.Attribute("tin") ?? string.Empty; } }
            public int ReturnCount { get { return _returns.Count; } }
            public ITaxReturnAdaptor FederalReturn { get { return this["US"]; } }
            public ITaxReturnAdaptor this[int index] { get { return _returns[index]; } }
            public ITaxReturnAdaptor this[string moduleName] { get { return _returns.FirstOrDefault(r => string.Equals(r.AgencyId, moduleName, StringComparison.OrdinalIgnoreCase)); } }

            XElement Form(string moduleName, Func<XElement, bool> match)
            {
                return _binder.Elements("form").FirstOrDefault(f => (string)f.Attribute("module") == moduleName && match(f));
            }

            public string GetFormName(string moduleName, int formId) { return (string)Form(moduleName, f => (int)f.Attribute("id") == formId)?.Attribute("name"); }

            public string GetEntryName(string moduleName, int formId, int entryId)
            {
                return (string)Form(moduleName, f => (int)f.Attribute("id") == formId)?.Elements("entry").FirstOrDefault(e => (int)e.Attribute("id") == entryId)?.Attribute("name");
            }

            public string GetEntryReference(string moduleName, string formName, string entryName)
            {
                return (string)Form(moduleName, f => (string)f.Attribute("name") == formName)?.Elements("entry").FirstOrDefault(e => (string)e.Attribute("name") == entryName)?.Attribute("reference");
            }

            public bool GetEntryBooleanValue(string moduleName, string formName, string entryName)
            {
                return (bool?)Form(moduleName, f => (string)f.Attribute("name") == formName)?.Elements("entry").FirstOrDefault(e => (string)e.Attribute("name") == entryName)?.Attribute("value") ?? false;
            }

            public bool IsFormLoaded(string moduleName, string formName) { return Form(moduleName, f => (string)f.Attribute("name") == formName) != null; }
            public bool IsFormActive(string moduleName, string formName) { return Flag(Form(moduleName, f => (string)f.Attribute("name") == formName) ?? new XElement("form"), "active"); }
            public EfileApproval GetEfileApprovalStatus(string agencyId, string efKind) { return Return(agencyId) == null ? EfileApproval.NotEligible : Enum(Return(agencyId), "approval", EfileApproval.Approved); }

            // The desktop program's TIN cross-check, of other binders the binder file does not list.
            public string CrossCheckTIN(PersonRole role, string tin) { return string.Empty; }
            public bool CanCrossCheckTIN { get { return false; } }
            public IPersonsCollection Persons { get { return new PersonsAdaptor(_binder.Elements("person").Select(p => new PersonAdaptor(p)).ToList()); } }
        }

        /// <summary>
        /// The binder's taxpayers and dependents, from its person elements.
        /// </summary>
        sealed class PersonsAdaptor : IPersonsCollection
        {
            readonly List<PersonAdaptor> _persons;

            public PersonsAdaptor(List<PersonAdaptor> persons) { _persons = persons; }

            public int Count { get { return _persons.Count; } }
            public IPersonData this[int index] { get { return _persons[index]; } }
        }

        sealed class PersonAdaptor : IPersonData
        {
            public PersonAdaptor(XElement person)
            {
                Role = Enum(person, "role", PersonRole.None);
                SSN = (string)person.Attribute("ssn");
                Name = (string)person.Attribute("name");
                LastName = (string)person.Attribute("lastName");
                DateOfBirth = (string)person.Attribute("dateOfBirth");
            }

            public PersonRole Role { get; set; }
            public string SSN { get; set; }
            public string Name { get; set; }
            public string LastName { get; set; }
            public string DateOfBirth { get; set; }
        }

        /// <summary>
        /// One return of the binder, from its return element's attributes.
        /// </summary>
        sealed class ReturnAdaptor : ITaxReturnAdaptorExtended
        {
            readonly XElement _return;

            public ReturnAdaptor(BinderAdaptor binder, XElement ret) { _return = ret; PackageName = binder.PackageName; }

            public string PackageName { get; }
            public string AgencyId { get { return (string)_return.Attribute("agency"); } }
            public string AgencyReturnKind { get { return (string)_return.Attribute("kind") ?? "Default"; } }
            public string AgencyTitle { get { return (string)_return.Attribute("title") ?? AgencyId; } }
            public StateResidency Residency { get { return Enum(_return, "residency", StateResidency.NotApplicable); } }
            public bool IsAgencyReturnKindEnabled { get { return (bool?)_return.Attribute("enabled") ?? true; } }
            public bool IsEFileMade { get { return Flag(_return, "efileMade"); } }
            public bool IsExtension { get { return Flag(_return, "extension"); } }
            public bool IsPaper { get { return Flag(_return, "paper"); } }
            public bool IsAccepted { get { return Flag(_return, "accepted"); } }
            public bool IsPending { get { return Flag(_return, "pending"); } }
            public bool IsMefEligible { get { return Flag(_return, "mefEligible"); } }
            public bool IsFedStatePreferred { get { return Flag(_return, "fedStatePreferred"); } }
            public bool IsAmended { get { return Flag(_return, "amended"); } }
            public IBinaryAttachmentCollection BinaryAttachments { get { return null; } }
            public ExtensionType ExtensionType { get { return Enum(_return, "extensionType", ExtensionType.None); } }
            public bool IsExtensionAccepted { get { return Flag(_return, "extensionAccepted"); } }
            public bool IsExtensionPending { get { return Flag(_return, "extensionPending"); } }
            public bool Is990ThreeMonthExtensionAccepted { get { return Flag(_return, "threeMonthExtensionAccepted"); } }
        }
    }
}
