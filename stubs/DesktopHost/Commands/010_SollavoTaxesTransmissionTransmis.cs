// DesktopHost commands for 010_SollavoTaxesTransmissionTransmis: building and reading transmission
// packages through PackageFactory / TransmissionPackage, and LorviLinDataModelHelper's lookups.
// The desktop program implements the I*Params interfaces; here Params implements them from the
// attributes of one element of the input file (examples/010_SollavoTaxesTransmissionTransmis).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Sollavo.Aldeno.ArchiveUtils;
using Sollavo.Aldeno.ArchiveUtils.Zip;
using Sollavo.Taxes.Transmission.TransmissionPackage;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types;
using Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces;

namespace DesktopHost
{
    public static class TransmissionPackageCommands
    {
        /// <summary>TransmissionBuild input.xml package.zip [bytes]: CreatePackage, the Add* calls of the input, BuildPackage
        /// through the file adaptor (or the byte-array adaptor, then the bytes written to package.zip).</summary>
        public static int TransmissionBuild(string[] args)
        {
            XElement input = XElement.Load(args[0]);
            string dir = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            var adaptors = new InOutAdaptorInteropFactory();
            TransmissionPackage package = new PackageFactory().CreatePackage(new Params(input, dir, adaptors));
            foreach (XElement e in input.Elements())
            {
                var p = new Params(e, dir, adaptors);
                switch (e.Name.LocalName)
                {
                    case "ReturnBundle":
                        ReturnBundle bundle = package.AddReturnBundle(p);
                        if (e.Attribute("ProcessingDirective") != null) bundle.SetProcessingDirective(p["ProcessingDirective"]);
                        if (e.Attribute("FilingStatus") != null) bundle.FilingStatus = FilingStatus.ParseName(p["FilingStatus"]);
                        if (e.Attribute("Disclosures") != null) bundle.Disclosures.SetDisclosures(int.Parse(p["Disclosures"]));
                        foreach (XElement i in e.Elements()) AddBundleItem(bundle, i, new Params(i, dir, adaptors));
                        break;
                    case "SystemSnapshot": package.AddSystemSnapshotItem(p); break;
                    case "FeePaymentRec": package.AddFeePaymentRecItem(p); break;
                    case "CheckPrintRec": package.AddCheckPrintRecItem(p); break;
                    case "BankAppFix": package.AddBankAppFixItem(p); break;
                    case "BankAppUpdate": package.AddBankAppUpdateItem(p); break;
                    case "Mail": package.AddMailItem(p["ToEFIN"].Split(','), p.ItemData); break;
                    case "MiscFile":
                        MiscellaneousFileItem misc = package.AddMiscFileItem(p);
                        if (p.Name != null) misc.AddVersionItem(p.Name, p.Filename, p.VersionTypeId, p.Version, p.Uprotected, p.PackageTypeId, p.SchemaVersion);
                        break;
                    default: throw new ArgumentException("unknown package item " + e.Name);
                }
            }
            if (args.Length > 2 && args[2] == "bytes")
            {
                ByteArrayOut output = adaptors.CreateByteArrayOut();
                package.BuildPackage(output);
                File.WriteAllBytes(args[1], output.ByteArray);
            }
            else
                package.BuildPackage(adaptors.CreateFileOut(args[1]));
            Console.WriteLine("built " + args[1] + " (" + new FileInfo(args[1]).Length + " bytes): " + package.ReturnBundles.Count + " return bundle(s), " + package.PackageItems.Count + " package item(s)");
            return 0;
        }

        static void AddBundleItem(ReturnBundle bundle, XElement e, Params p)
        {
            switch (e.Name.LocalName)
            {
                case "Efile":
                    EfileItem efile = bundle.AddEfileItem(p);
                    // The desktop program then sets the efile's own properties (ClientEfileId, Efin, RefundAmount...).
                    foreach (XAttribute a in e.Attributes())
                    {
                        var prop = typeof(EfileItem).GetProperty(a.Name.LocalName);
                        if (prop != null && prop.CanWrite && prop.GetSetMethod() != null)
                            prop.SetValue(efile, Convert.ChangeType(a.Value, prop.PropertyType, System.Globalization.CultureInfo.InvariantCulture), null);
                    }
                    foreach (XElement i in e.Elements())
                    {
                        var ip = new Params(i, p.Dir, p.Adaptors);
                        switch (i.Name.LocalName)
                        {
                            case "PiggybackState": efile.AddPiggybackState(ip); break;
                            case "Version": efile.AddVersionItem(ip); break;
                            case "DemographicInformation": efile.AddDemographicInformation(ip); break;
                            case "Attachment": efile.AddAttachmentItem(ip); break;
                            case "BankApp": efile.AddBankAppItem(ip); break;
                            case "LeadsSupplyData": efile.AddLeadsSupplyDataItem(ip); break;
                            default: throw new ArgumentException("unknown efile item " + i.Name);
                        }
                    }
                    break;
                case "JFile": bundle.AddJFileItem(p); break;
                case "TaxReturn": bundle.AddTaxReturnItem(p["Filename"], p); break;
                case "DBUpdate": bundle.AddDBUpdateItem(p); break;
                default: throw new ArgumentException("unknown return bundle item " + e.Name);
            }
        }

        /// <summary>TransmissionRead package.zip: prints manifest.xml of the package, then what TransmissionPackage.LoadPackage
        /// reads from it.</summary>
        public static int TransmissionRead(string[] args)
        {
            using (Stream file = File.OpenRead(args[0]))
            {
                foreach (ArchiveEntry entry in new ArchiveHandlerZip().GetExtractor(file))
                {
                    if (entry.Name != "manifest.xml") continue;
                    var manifest = new MemoryStream();
                    entry.Read(manifest);
                    Console.WriteLine(XElement.Parse(Encoding.UTF8.GetString(manifest.ToArray())));
                }
                file.Position = 0;
                TransmissionPackage package = TransmissionPackage.LoadPackage(file);
                Console.WriteLine("package: XmitClientId=" + package.XmitClientId + " Product=" + package.Product + " ProductVersion=" + package.ProductVersion);
                foreach (ReturnBundle bundle in package.ReturnBundles)
                {
                    Console.WriteLine("  ReturnBundle" + Describe(bundle));
                    foreach (PackageItem item in bundle.ReturnBundleItems)
                    {
                        Console.WriteLine("    " + item.GetType().Name + Describe(item));
                        if (!(item is EfileItem efile)) continue;
                        if (efile.PiggybackState != null) Console.WriteLine("      PiggybackState" + Describe(efile.PiggybackState));
                        if (efile.DemographicInfo != null) Console.WriteLine("      DemographicInformation" + Describe(efile.DemographicInfo));
                        foreach (VersionItem v in efile.VersionItems) Console.WriteLine("      VersionItem" + Describe(v));
                        foreach (PackageItem a in efile.Attachments) Console.WriteLine("      " + a.GetType().Name + Describe(a));
                        if (efile.BankAppItem != null) Console.WriteLine("      BankAppItem" + Describe(efile.BankAppItem));
                        LeadsSupplyDataItem leads = efile.GetFirstPackageItem<LeadsSupplyDataItem>();
                        if (leads != null) Console.WriteLine("      LeadsSupplyDataItem" + Describe(leads));
                    }
                }
                foreach (PackageItem item in package.PackageItems)
                    Console.WriteLine("  " + item.GetType().Name + Describe(item));
            }
            return 0;
        }

        /// <summary>TransmissionLookup what [arguments]: LorviLinDataModelHelper's lookups. what = product | package twoLetterPkgId |
        /// returntype twoLetterPkgId | returntypename id | subtype isExtension | jurisdiction twoLetterAgencyId |
        /// efiletype pkgTypeId returnSubTypeId jurisdictionId | efiletypeperiod returnTypeId returnSubTypeId jurisdictionId period |
        /// efiletypename id | aldenoreturntype returnTypeId returnSubTypeId.</summary>
        public static int TransmissionLookup(string[] args)
        {
            var helper = new LorviLinDataModelHelper();
            Func<int, int> n = i => int.Parse(args[i]);
            switch (args[0])
            {
                case "product": Console.WriteLine(helper.GetProductTypeId() + " " + helper.GetProductTypeName()); break;
                case "package": Console.WriteLine(helper.GetPackageTypeId(args[1])); break;
                case "returntype": Console.WriteLine(helper.GetReturnTypeId(args[1])); break;
                case "returntypename": Console.WriteLine(helper.GetReturnTypeName(n(1))); break;
                case "subtype": int s = helper.GetReturnSubTypeId(bool.Parse(args[1])); Console.WriteLine(s + " " + helper.GetReturnSubTypeName(s)); break;
                case "jurisdiction": int j = helper.GetJurisdictionTypeId(args[1]); Console.WriteLine(j + " " + helper.GetJurisdictionTypeName(j)); break;
                case "efiletype": int e = helper.GetEfileTypeId(n(1), n(2), n(3)); Console.WriteLine(e + " " + helper.GetEfileTypeName(e)); break;
                case "efiletypeperiod": int ep = helper.GetEfileTypeId(n(1), n(2), n(3), n(4)); Console.WriteLine(ep + " " + helper.GetEfileTypeName(ep)); break;
                case "efiletypename": Console.WriteLine(helper.GetEfileTypeName(n(1))); break;
                case "aldenoreturntype": string a = helper.GetAldenoReturnTypeId(n(1), n(2)); Console.WriteLine(a + " " + helper.GetAldenoReturnTypeName(a)); break;
                default: Console.Error.WriteLine("unknown lookup " + args[0]); return 2;
            }
            return 0;
        }

        /// <summary>Public properties of simple values (byte arrays as their length), as " Name=value ...".</summary>
        static string Describe(object o)
        {
            var text = new StringBuilder();
            foreach (var prop in o.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0 && !p.IsDefined(typeof(ObsoleteAttribute), true)))
            {
                object value = prop.GetValue(o, null);
                if (value is byte[] bytes) value = bytes.Length + " bytes";
                else if (value is IList<string> list) value = string.Join(",", list);
                else if (value is IEnumerable && !(value is string)) continue;
                else if (value != null && value.GetType().IsClass && !(value is string) && value.GetType().GetMethod("ToString").DeclaringType == typeof(object)) continue;
                text.Append(" " + prop.Name + "=" + value);
            }
            return text.ToString();
        }

        /// <summary>The I*Params the desktop program hands in, read from one input element's attributes.</summary>
        class Params : IPackageParams, IReturnBundleParams, IEfileParams, IPiggybackStateParams, IVersionItemParams, IDemographicInfomration,
            IAttachmentItemParams, IBankAppItemParams, ILeadsSupplyDataItemParams, IPackageItemParams, ICheckPrintItemParams, IMiscellaneousFileItemParams
        {
            readonly XElement _e;
            internal readonly string Dir;
            internal readonly InOutAdaptorInteropFactory Adaptors;
            internal Params(XElement e, string dir, InOutAdaptorInteropFactory adaptors) { _e = e; Dir = dir; Adaptors = adaptors; }
            internal string this[string name] => (string)_e.Attribute(name);
            int Int(string name) => this[name] == null ? 0 : int.Parse(this[name]);
            DateTime Date(string name) => this[name] == null ? default(DateTime) : DateTime.Parse(this[name]);

            public IInAdaptor ItemData => this["File"] != null ? Adaptors.CreateFileIn(Path.Combine(Dir, this["File"])) : Adaptors.CreateByteArrayIn(Encoding.UTF8.GetBytes(_e.Value));
            public string XmitClientId => this["XmitClientId"];
            public int ProductId => Int("ProductId");
            public string ProductVersion => this["ProductVersion"];
            public string TaxpayerTin => this["TaxpayerTin"];
            public string ClientReturnName => this["ClientReturnName"];
            public string ClientReturnId => this["ClientReturnId"];
            public string TaxYear => this["TaxYear"];
            public string Jurisdiction => this["Jurisdiction"];
            public string IrsServiceCenterId => this["IrsServiceCenterId"];
            public string AldenoReturnTypeId => this["AldenoReturnTypeId"];
            public int PeriodId => Int("PeriodId");
            public string SubmissionId => this["SubmissionId"];
            public string IPAddress => this["IPAddress"];
            public DateTime IPTime => Date("IPTime");
            public string MACAddress => this["MACAddress"];
            public string PTIN => this["PTIN"];
            public DateTime ElectronicPostmark => Date("ElectronicPostmark");
            public bool IsLinked => this["IsLinked"] == "true";
            public string ClientEfileId => this["ClientEfileId"];
            public string JurisdictionId => this["JurisdictionId"];
            public string Name => this["Name"];
            public string Filename => this["Filename"];
            public int VersionTypeId => Int("VersionTypeId");
            public string Version => this["Version"];
            public bool Uprotected => this["Unprotected"] == "true";
            public int PackageTypeId => Int("PackageTypeId");
            public string schemaVersion => this["SchemaVersion"];
            public string SchemaVersion => this["SchemaVersion"];
            public string ClientBankAppId => this["ClientBankAppId"];
            public string BankCharacter => this["BankCharacter"];
            public string TIN => this["TIN"];
            public string SpouseTIN => this["SpouseTIN"];
            public string TaxPayerName => this["TaxPayerName"];
            public string SpouseName => this["SpouseName"];
            public DateTime LastTimeReturnEdited => Date("LastTimeReturnEdited");
            public float PrepFees => this["PrepFees"] == null ? 0 : float.Parse(this["PrepFees"]);
            public string DisbursementClass => this["DisbursementClass"];
            public string DCN => this["DCN"];
            public int DependentCount => Int("DependentCount");
            public string ExtensionType => this["ExtensionType"];
            public int EICAmount => Int("EICAmount");
            public int FederalRefund => Int("FederalRefund");
            public int StateRefund => Int("StateRefund");
            public DateTime TaxPayerDOB => Date("TaxPayerDOB");
            public string CellPhone => this["CellPhone"];
            public string EmailAddress => this["EmailAddress"];
            public string TextLanguage => this["TextLanguage"];
            public string TaxPayerIdType => this["TaxPayerIdType"];
            public string TaxPayerIdNumber => this["TaxPayerIdNumber"];
            public string TaxPayerIdIssueDate => this["TaxPayerIdIssueDate"];
            public string TaxPayerIdExpirationDate => this["TaxPayerIdExpirationDate"];
            public string TaxPayerIdIssuingAgency => this["TaxPayerIdIssuingAgency"];
            public string HomePhone => this["HomePhone"];
            public string WorkPhone => this["WorkPhone"];
            public string EmailOptin => this["EmailOptin"];
            public string SmsTextOptin => this["SmsTextOptin"];
        }
    }
}
