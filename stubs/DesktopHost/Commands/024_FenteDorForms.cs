// Commands of the forms engine (024_FenteDorForms), as the desktop program drives it: it points
// the engine at a package directory (the FENTEDOR_FORMS_RUNTIME variable that the RuntimeDirectory
// setting names), creates binders of that package, sets entries, computes, saves and loads
// returns, carries them forward, lists views, reads and writes mapped values and validates input.
// FormsMakeSample writes the sample package the other commands run on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Resources;
using System.Runtime.Serialization;
using FenteDor.Forms.CarryForward;
using FenteDor.Forms.Client;
using FenteDor.Forms.Core;
using FenteDor.Forms.Core.Code;
using FenteDor.Forms.Core.DataValidation;
using FenteDor.Forms.Engine;
using FenteDor.Forms.Serialization;
using FenteDor.Forms.StaticData;
using FenteDor.Forms.Views;
using Binder = FenteDor.Forms.Engine.Binder;

namespace DesktopHost
{
    public static class FenteDorFormsCommands
    {
        const string Package = "Sample";
        const string Module = "Main";

        /// <summary>FormsMakeSample dir [examples]: writes the sample package into dir.</summary>
        public static int FormsMakeSample(string[] args)
        {
            MakeSample(args[0], args.Length > 1 ? args[1] : Path.Combine("stubs", "DesktopHost", "examples", "024_FenteDorForms"));
            Console.WriteLine("sample package written to " + args[0]);
            return 0;
        }

        /// <summary>FormsCreate dir: a binder of the package with its module and both forms.</summary>
        public static int FormsCreate(string[] args)
        {
            Binder binder = NewBinder(args[0]);
            PrintBinder(binder, false);
            return 0;
        }

        /// <summary>FormsCompute dir values.txt: sets the entries (Form.Entry=value) and computes.</summary>
        public static int FormsCompute(string[] args)
        {
            Binder binder = NewBinder(args[0]);
            SetValues(binder, args[1]);
            binder.Compute();
            PrintBinder(binder, true);
            return 0;
        }

        /// <summary>FormsSaveLoad dir values.txt out.xml: saves the return as XML and loads it back.</summary>
        public static int FormsSaveLoad(string[] args)
        {
            Binder binder = NewBinder(args[0]);
            SetValues(binder, args[1]);
            using (Stream stream = File.Create(args[2]))
            {
                binder.Save(stream, new XmlBinderFormatter());
            }
            Console.WriteLine("saved " + args[2]);
            Binder loaded;
            using (Stream stream = File.OpenRead(args[2]))
            {
                loaded = Binder.Load(stream, new XmlBinderFormatter(), Package);
            }
            PrintBinder(loaded, false);
            return 0;
        }

        /// <summary>FormsCarryForward dir return.xml: loads last year's return carried forward.</summary>
        public static int FormsCarryForward(string[] args)
        {
            UsePackage(args[0]);
            Binder binder;
            using (Stream stream = File.OpenRead(args[1]))
            {
                binder = BinderCarryForward.Load(stream, new XmlBinderFormatter(), new BinderLoadContext(Package), CarryForwardBinderType.Return);
            }
            PrintBinder(binder, false);
            return 0;
        }

        /// <summary>FormsViews dir: the views of the binder's forms.</summary>
        public static int FormsViews(string[] args)
        {
            Binder binder = NewBinder(args[0]);
            foreach (KeyValuePair<string, FormViewInfo> view in ViewServices.GetViewsForLoadedForms(binder))
            {
                Console.WriteLine("{0}: {1} (form {2}, copy {3})", view.Key, view.Value.Descriptor.Name, view.Value.PrimaryFormDescriptor.Name, view.Value.Copy);
            }
            return 0;
        }

        /// <summary>FormsMapping dir [name=value ...]: sets mapped values, then prints them all.</summary>
        public static int FormsMapping(string[] args)
        {
            Binder binder = NewBinder(args[0]);
            IDictionary<string, EntryValue> known = BinderMapping.GetKnownEntries(binder);
            foreach (string pair in args.Skip(1))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                EntryValue value = known[parts[0]];
                value.Value = parts[1];
                BinderUpdateResults results = new BinderMapping().SetKnownEntry(binder, value);
                Console.WriteLine("set {0}: {1}", parts[0], results);
            }
            binder.Compute();
            foreach (KeyValuePair<string, EntryValue> pair in BinderMapping.GetKnownEntries(binder))
            {
                Console.WriteLine("{0} = {1}", pair.Key, pair.Value.Value);
            }
            return 0;
        }

        /// <summary>FormsValidate kind value [mask]: kind is a validator name (IsSSN, IsEIN, IsZipCode ...) or "mask".</summary>
        public static int FormsValidate(string[] args)
        {
            if (args[0] == "mask")
            {
                // The value is typed into the mask character by character, as an edit box does.
                Mask mask = Mask.Parse(args[2]);
                bool accepted = args[1].All(mask.AppendChar) && mask.PositionFlag == MaskPosition.AtEnd;
                Console.WriteLine("mask {0} {1}: {2} -> {3} (value {4})", args[2], args[1], accepted ? "accepted" : "rejected", mask.DisplayValue, mask.Value);
                return accepted ? 0 : 1;
            }
            ValidationResult result = ValidatorFactory.GetValidator(args[0]).Validate(args[1]);
            Console.WriteLine("{0} {1}: {2} {3}", args[0], args[1], result.IsValid ? "valid" : "invalid", string.Join("; ", result.Messages));
            return result.IsValid ? 0 : 1;
        }

        // The desktop program names the runtime directory of its packages.
        static void UsePackage(string dir)
        {
            Environment.SetEnvironmentVariable("FENTEDOR_FORMS_RUNTIME", Path.GetFullPath(dir));
        }

        static Binder NewBinder(string dir)
        {
            UsePackage(dir);
            Binder binder = new Binder(Package);
            binder.AddForm(Module, "W2");
            binder.AddForm(Module, "F1040");
            return binder;
        }

        static void SetValues(Binder binder, string file)
        {
            foreach (string line in File.ReadAllLines(file).Where(l => l.Contains("=") && !l.StartsWith("#")))
            {
                string[] parts = line.Split(new[] { '=' }, 2);
                string[] name = parts[0].Trim().Split('.');
                binder.GetForm(Module, name[0], 1).GetEntry(name[1]).Value = parts[1].Trim();
            }
        }

        static void PrintBinder(Binder binder, bool calculatedOnly)
        {
            Console.WriteLine("binder {0} package {1}: {2}", binder.PackageName, binder.Package.Name, string.Join(", ", binder.GetLoadedModuleNames()));
            foreach (Form form in binder.GetExistingForms())
            {
                Console.WriteLine("  form {0} copy {1} ({2})", form.Name, form.Copy, form.Status);
                foreach (Entry entry in form)
                {
                    if (!calculatedOnly || entry.HasCalc)
                    {
                        Console.WriteLine("    {0} = {1}{2}", entry.Name, entry.Value, entry.HasCalc ? " (calculated)" : "");
                    }
                }
            }
        }

        #region The sample package
        /// <summary>
        /// Writes the sample package: its module (written by the engine's BinaryModuleFormatter)
        /// inside FenteDor.Sample.Main.dll, the package's XML files, and a views file.
        /// </summary>
        public static void MakeSample(string dir, string examples)
        {
            Directory.CreateDirectory(dir);
            foreach (string file in Directory.GetFiles(examples, "*.xml").Where(f => !Path.GetFileName(f).StartsWith("return")))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)), true);
            }

            var package = new PackageStaticData(Package, 1) { BaseModuleName = Module };
            var module = new ModuleStaticData(Package, Module, 1) { Reference = ElementReference.Create(1, 1), PrimaryFormName = "F1040" };
            package.AddModuleStaticData(module);
            var w2 = AddForm(module, "W2", 1);
            AddEntry(w2, "Employer", 1, TypeCode.String, null);
            AddEntry(w2, "EmployerEIN", 2, TypeCode.String, null);
            AddEntry(w2, "Wages", 3, TypeCode.Double, null);
            AddEntry(w2, "Withholding", 4, TypeCode.Double, null);
            var f1040 = AddForm(module, "F1040", 2);
            AddEntry(f1040, "Name", 1, TypeCode.String, null);
            AddEntry(f1040, "SSN", 2, TypeCode.String, null);
            AddEntry(f1040, "Zip", 3, TypeCode.String, null);
            AddEntry(f1040, "Dependents", 4, TypeCode.Int32, null);
            AddEntry(f1040, "OtherIncome", 6, TypeCode.Double, null);
            AddEntry(f1040, "FilingDate", 9, TypeCode.DateTime, null);
            // TotalIncome = W2.Wages + OtherIncome
            AddEntry(f1040, "TotalIncome", 5, TypeCode.Double, Calc(Ref(1, 3), Op(UelOpcodeValue.PushDataRefValue), Ref(2, 6), Op(UelOpcodeValue.PushDataRefValue), Op(UelOpcodeValue.Add)), Ref(1, 3), Ref(2, 6));
            // Tax = ROUND(TotalIncome * 0.1), as a decimal
            AddEntry(f1040, "Tax", 7, TypeCode.Decimal, Calc(Ref(2, 5), Op(UelOpcodeValue.PushDataRefValue), Op(UelOpcodeValue.LiteralDouble), BitConverter.GetBytes(0.1d), Op(UelOpcodeValue.Multiply), Op(UelOpcodeValue.CallRuntime), BitConverter.GetBytes(4), Op(UelOpcodeValue.ConvertDecimal)), Ref(2, 5));
            // RefundDue = W2.Withholding > Tax
            AddEntry(f1040, "RefundDue", 8, TypeCode.Boolean, Calc(Ref(1, 4), Op(UelOpcodeValue.PushDataRefValue), Ref(2, 7), Op(UelOpcodeValue.PushDataRefValue), Op(UelOpcodeValue.Greater)), Ref(1, 4), Ref(2, 7));

            byte[] moduleData;
            using (var stream = new MemoryStream())
            {
                ((IFormatter)new BinaryModuleFormatter()).Serialize(stream, module);
                moduleData = stream.ToArray();
            }
            WriteResourceAssembly(dir, "FenteDor." + Package + "." + Module, new Dictionary<string, byte[]> { { Module + ".module", moduleData } });
            WriteViews(Path.Combine(dir, "en-US"), module);
        }

        static FormStaticData AddForm(ModuleStaticData module, string name, int id)
        {
            var form = new FormStaticData(name, id) { Reference = ElementReference.Create(1, 1, id), ReferenceEntryName = string.Empty, ScratchpadResultEntryName = string.Empty, EntryGroups = new EntryGroupInfoArray(new EntryGroupInfo[0]), ExistsIfCalc = new byte[] { (byte)UelOpcodeValue.LiteralBool, 0x01 } };
            form.SetExtendedPropertyValue("EfileHeader", string.Empty);
            module.AddFormStaticData(form);
            return form;
        }

        static void AddEntry(FormStaticData form, string name, int id, TypeCode type, byte[] calc, params ElementReference[] uses)
        {
            var entry = new EntryStaticData(id, type) { Reference = ElementReference.Create(1, 1, form.Id, id) };
            entry.AddFeature(Features.None);
            if (calc != null)
            {
                entry.Calc = calc;
                entry.HasCalc = true;
                entry.ActivateCalculationOnLoad = true;
                foreach (ElementReference used in uses)
                {
                    StaticDataManager.GetEntryLinkStaticData().Add(new EntryLink(used, entry.Reference, CalculationKind.Entry));
                }
            }
            form.AddEntryStaticData(name, entry);
        }

        static ElementReference Ref(int formId, int entryId)
        {
            return ElementReference.Create(1, 1, formId, entryId);
        }

        static byte[] Op(UelOpcodeValue opcode)
        {
            return new[] { (byte)opcode };
        }

        // UEL bytecode from its parts; a reference is pushed as lit.data8 (length byte, then its bytes).
        static byte[] Calc(params object[] parts)
        {
            var code = new List<byte>();
            foreach (object part in parts)
            {
                if (part is ElementReference)
                {
                    byte[] bytes = ((ElementReference)part).GetBytes();
                    code.Add((byte)UelOpcodeValue.LiteralDataRef8);
                    code.Add((byte)bytes.Length);
                    code.AddRange(bytes);
                }
                else
                {
                    code.AddRange((byte[])part);
                }
            }
            return code.ToArray();
        }

        // A module assembly as the engine finds it: an "items" resource set in FenteDor.<pkg>.<module>.dll.
        // It is emitted in a domain of its own, so the unfinished assembly is not found by name here.
        static void WriteResourceAssembly(string dir, string name, IDictionary<string, byte[]> items)
        {
            var resources = new MemoryStream();
            var writer = new ResourceWriter(resources);
            foreach (var item in items)
            {
                writer.AddResource(item.Key, item.Value);
            }
            writer.Generate();
            AppDomain domain = AppDomain.CreateDomain(name, null, AppDomain.CurrentDomain.SetupInformation);
            domain.SetData("dir", dir);
            domain.SetData("name", name);
            domain.SetData("items", resources.ToArray());
            domain.DoCallBack(EmitResourceAssembly);
            AppDomain.Unload(domain);
        }

        static void EmitResourceAssembly()
        {
            string name = (string)AppDomain.CurrentDomain.GetData("name");
            AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Save, (string)AppDomain.CurrentDomain.GetData("dir"));
            ModuleBuilder module = assembly.DefineDynamicModule(name, name + ".dll");
            module.DefineManifestResource("items.resources", new MemoryStream((byte[])AppDomain.CurrentDomain.GetData("items")), ResourceAttributes.Public);
            assembly.Save(name + ".dll");
        }

        // A views file: its manifest (the view family) and one view definition a form.
        static void WriteViews(string dir, ModuleStaticData module)
        {
            Directory.CreateDirectory(dir);
            var family = new ViewFamily { Id = Guid.NewGuid(), Name = "SampleViews", PackageName = Package };
            family.DependentModules.Add(Module);
            using (var writer = new ResourceWriter(Path.Combine(dir, "Sample.views")))
            {
                foreach (FormStaticData form in module)
                {
                    var view = new ViewDefinition
                    {
                        Id = Guid.NewGuid(), PackageName = Package, FamilyName = family.Name, FamilyId = family.Id, CultureName = "en-US",
                        Name = form.Name + "View", DisplayName = form.Name, PrimaryForm = form.Name, Classification = "Form",
                        Shortcut = string.Empty, DisplayShortcut = string.Empty
                    };
                    var data = new MemoryStream();
                    view.Save(data);
                    writer.AddResource(view.Name, data.ToArray());
                    family.Members.Add(view.GetDescriptor());
                }
                var manifest = new MemoryStream();
                family.Save(manifest);
                writer.AddResource("manifest.dat", manifest.ToArray());
            }
        }
        #endregion
    }
}
