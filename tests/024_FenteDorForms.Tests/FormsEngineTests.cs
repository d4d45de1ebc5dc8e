/*
 * Tests for the forms library, built around one generated sample package. The static Sample class
 * writes that package once and points the runtime resources at it. It then builds binders holding
 * forms W2 and F1040, either empty or filled and computed. JobTests cover creating, computing,
 * saving, carrying forward, views, known-entry mapping, validators and input masks. EngineTests
 * hand-assemble byte code for CalcEngine, check what it leaves on the stack, and test dependent
 * recalculation and overrides. ViewAndValueTests cover feature sets, validation literals, entry
 * values, view culture and view definition round trips.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DesktopHost;
using FenteDor.Forms.CarryForward;
using FenteDor.Forms.Client;
using FenteDor.Forms.Core;
using FenteDor.Forms.Core.Code;
using FenteDor.Forms.Core.DataValidation;
using FenteDor.Forms.Engine;
using FenteDor.Forms.Serialization;
using FenteDor.Forms.StaticData;
using FenteDor.Forms.Views;
using Xunit;

namespace FenteDorForms.Tests
{
    /// <summary>
    /// The sample package (one module, forms W2 and F1040 with a sum, a ROUND and a condition),
    /// written once under the test directory, where the view store looks for views files when
    /// no RuntimeDirectory is set; the runtime resources are pointed at it.
    /// </summary>
    internal static class Sample
    {
        /// <summary>
        /// Resolved against the test assembly's base directory, so the package is written and read
        /// beside the test binaries.
        /// </summary>
        internal static readonly string Directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-package");

        /// <summary>
        /// Runs once, before the first use of any Sample member. Any test that calls NewBinder or
        /// Filled therefore finds the package already written and the resources already pointed at
        /// it.
        /// </summary>
        static Sample()
        {
            // A package left over from an earlier run is removed, so MakeSample always writes into
            // an empty directory.
            if (System.IO.Directory.Exists(Directory))
            {
                System.IO.Directory.Delete(Directory, true);
            }
            // Builds the package from the examples folder that sits beside the test binaries.
            FenteDorFormsCommands.MakeSample(Directory, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "examples"));
            // Set only after the package exists, so the resource lookup never sees a half-written
            // directory.
            RuntimeResourcesDirectory.BaseDirectory = Directory;
        }

        /// <summary>
        /// The forms are added in the order W2, then F1040, which is the order GetExistingForms
        /// reports in the creation test.
        /// </summary>
        internal static Binder NewBinder()
        {
            Binder binder = new Binder("Sample");
            binder.AddForm("Main", "W2");
            binder.AddForm("Main", "F1040");
            return binder;
        }

        /// <summary>
        /// Always reads copy 1 of the form in module Main, the only copy NewBinder creates.
        /// </summary>
        internal static Entry Entry(Binder binder, string form, string entry)
        {
            return binder.GetForm("Main", form, 1).GetEntry(entry);
        }

        /// <summary>
        /// Values are assigned as strings, and a single Compute then fills TotalIncome, Tax and
        /// RefundDue. With these inputs, TotalIncome is 52340.5 + 1500.25 = 53840.75. The expected
        /// Tax of 5384 and RefundDue of true in the tests fit a rounded tenth of that total set
        /// against 6100 withheld.
        /// </summary>
        internal static Binder Filled()
        {
            Binder binder = NewBinder();
            Entry(binder, "F1040", "SSN").Value = "123-45-6789";
            Entry(binder, "F1040", "OtherIncome").Value = "1500.25";
            Entry(binder, "W2", "Employer").Value = "Acme Works";
            Entry(binder, "W2", "Wages").Value = "52340.5";
            Entry(binder, "W2", "Withholding").Value = "6100";
            binder.Compute();
            return binder;
        }
    }

    public class JobTests
    {
        [Fact]
        public void CreateAddsTheModuleAndFormsWithTheirEntries()
        {
            Binder binder = Sample.NewBinder();

            // The module was added as "Main" but is reported in upper case.
            Assert.Equal(new[] { "MAIN" }, binder.GetLoadedModuleNames().ToArray());
            Assert.Equal(new[] { "W2", "F1040" }, binder.GetExistingForms().Select(f => f.Name).ToArray());
            // Nine is the entry count that the sample package defines for F1040.
            Assert.Equal(9, binder.GetForm("Main", "F1040", 1).Count());
            Assert.Equal(TypeCode.Decimal, Sample.Entry(binder, "F1040", "Tax").EntryType);
        }

        [Fact]
        public void ComputeRunsTheSumTheRoundAndTheCondition()
        {
            Binder binder = Sample.Filled();

            // 52340.5 in wages plus 1500.25 in other income gives 53840.75.
            Assert.Equal(53840.75, Sample.Entry(binder, "F1040", "TotalIncome").AsDouble);
            Assert.Equal(5384m, Sample.Entry(binder, "F1040", "Tax").AsDecimal);
            Assert.True(Sample.Entry(binder, "F1040", "RefundDue").AsBoolean);
        }

        [Fact]
        public void SaveToXmlAndLoadBackKeepsTheValues()
        {
            var stream = new MemoryStream();
            // The stream must be rewound after saving, or Load would start reading at its end.
            Sample.Filled().Save(stream, new XmlBinderFormatter());
            stream.Position = 0;

            // The package name given here must match the one NewBinder used, so the loaded forms
            // resolve against the same sample.
            Binder loaded = Binder.Load(stream, new XmlBinderFormatter(), "Sample");

            Assert.Equal("123-45-6789", Sample.Entry(loaded, "F1040", "SSN").AsString);
            Assert.Equal(52340.5, Sample.Entry(loaded, "W2", "Wages").AsDouble);
            // The computed Tax is stored in the file and comes back without another Compute.
            Assert.Equal(5384m, Sample.Entry(loaded, "F1040", "Tax").AsDecimal);
        }

        [Fact]
        public void CarryForwardTakesOnlyTheMappedEntries()
        {
            var stream = new MemoryStream();
            Sample.Filled().Save(stream, new XmlBinderFormatter());
            stream.Position = 0;

            // The Return carry-forward type keeps only the mapped entries. SSN and Employer
            // survive, while Wages starts empty.
            Binder next = BinderCarryForward.Load(stream, new XmlBinderFormatter(), new BinderLoadContext("Sample"), CarryForwardBinderType.Return);

            Assert.Equal("123-45-6789", Sample.Entry(next, "F1040", "SSN").AsString);
            Assert.Equal("Acme Works", Sample.Entry(next, "W2", "Employer").AsString);
            // An entry with no value reads as 0.0 through AsDouble.
            Assert.Equal(0.0, Sample.Entry(next, "W2", "Wages").AsDouble);
        }

        [Fact]
        public void ViewsAreFoundForTheLoadedForms()
        {
            var views = ViewServices.GetViewsForLoadedForms(Sample.NewBinder()).Values;

            // The views come from a dictionary, whose order is not fixed, so the names are sorted
            // before comparing.
            Assert.Equal(new[] { "F1040View", "W2View" }, views.Select(v => v.Descriptor.Name).OrderBy(n => n).ToArray());
            Assert.All(views, v => Assert.Equal(v.Descriptor.PrimaryForm, v.PrimaryFormDescriptor.Name));
        }

        [Fact]
        public void MappedValuesAreSetAndReadByKnownName()
        {
            Binder binder = Sample.NewBinder();
            // GetKnownEntries returns detached values keyed by known name. Changing one does
            // nothing to the binder until SetKnownEntry writes it back.
            EntryValue wages = BinderMapping.GetKnownEntries(binder)["Wages"];
            wages.Value = "41000";

            new BinderMapping().SetKnownEntry(binder, wages);
            // Compute is needed here because the expected Tax of 4100 for 41000 in wages is a
            // calculated value.
            binder.Compute();

            Assert.Equal(41000.0, Sample.Entry(binder, "W2", "Wages").AsDouble);
            Assert.Equal(4100m, BinderMapping.GetKnownEntries(binder)["Tax"].Value);
        }

        [Theory]
        [InlineData("IsSSN", "123-45-6789", true)]
        [InlineData("IsSSN", "000-00-0000", false)]
        [InlineData("IsSSN", "740-12-3456", false)]
        [InlineData("IsEIN", "12-3456789", true)]
        [InlineData("IsEIN", "1234", false)]
        [InlineData("IsPhoneNumber", "2a3-456-7890", false)]
        [InlineData("IsZipCode", "12345", true)]
        [InlineData("IsZipCode", "12345-6789", true)]
        [InlineData("IsZipCode", "1234X", false)]
        [InlineData("IsZipCode", "+1234", false)]
        public void ValidatorsAcceptAndReject(string validator, string value, bool valid)
        {
            // Each validator is looked up by name. "+1234" is rejected as a zip code, even though
            // numeric parsing would accept the sign.
            Assert.Equal(valid, ValidatorFactory.GetValidator(validator).Validate(value).IsValid);
        }

        [Theory]
        [InlineData("IsMonthDay", "13/1", "value 13 is not in in range The value is not a valid Month")]
        [InlineData("IsEIN", "00-0000000", "value 0 is in range 0 - 0")]
        [InlineData("IsSSN", "000-00-0000", "value 000000000 is one of [\t000-00-0000,\n")]
        [InlineData("IsMonthDay", "2/30", "the day 30 is not valid for month 2 and year")]
        [InlineData("IsCreditCard", "4111111111111112", "4111111111111112 is an invalid credit card number")]
        public void ARejectedValueIsToldWhy(string validator, string value, string message)
        {
            // Messages are matched by prefix only, so just the leading text of each message is
            // fixed by these cases.
            Assert.Contains(ValidatorFactory.GetValidator(validator).Validate(value).Messages, m => m.StartsWith(message));
        }

        [Fact]
        public void BinderDataWithACarryForwardOnlyEntryIsWritten()
        {
            var data = new BinderSerializationData(Sample.Filled());
            // The flag is set on the serialization snapshot, not on the binder, so only the
            // written XML shows it.
            data.EntryInfo.First(e => e.EntryName == "SSN").CarryForwardOnly = true;
            var stream = new MemoryStream();

            ((System.Runtime.Serialization.IFormatter)new XmlBinderFormatter()).Serialize(stream, data);

            // The attribute has to sit on the element that holds the SSN text, right before the
            // value.
            Assert.Contains("carryForwardOnly=\"True\">123-45-6789<", System.Text.Encoding.UTF8.GetString(stream.ToArray()));
        }

        [Theory]
        [InlineData("123456789", true, "123-45-6789")]
        [InlineData("12345678A", false, "123-45-678")]
        [InlineData("12345", false, "123-45-")]
        public void MaskedValueIsTypedIntoTheMask(string typed, bool filled, string display)
        {
            // Each 9 is a digit slot and each \- is a literal hyphen. With "12345678A", All stops
            // at the false return for 'A', leaving "123-45-678". With "12345", every character is
            // accepted, but the position is not AtEnd, so the mask counts as unfilled. Its display
            // still shows the literal after the last digit: "123-45-".
            Mask mask = Mask.Parse(@"999\-99\-9999");

            // All short-circuits, so no characters are appended after the first rejected one.
            bool accepted = typed.All(mask.AppendChar) && mask.PositionFlag == MaskPosition.AtEnd;

            Assert.Equal(filled, accepted);
            Assert.Equal(display, mask.DisplayValue);
        }

        [Fact]
        public void TheLastSlotAfterALiteralTakesTheLastCharacter()
        {
            // After "12" the literal hyphen follows, and '3' fills the single slot after it, which
            // puts the mask AtEnd with "12-3".
            Mask mask = Mask.Parse(@"99\-9");

            Assert.True("123".All(mask.AppendChar));
            Assert.Equal(MaskPosition.AtEnd, mask.PositionFlag);
            Assert.Equal("12-3", mask.DisplayValue);
        }

        [Theory]
        [InlineData("1", "13")]
        [InlineData("12", "123-")]
        public void TypingGoesOnAfterTheRightmostData(string typed, string display)
        {
            Mask mask = Mask.Parse(@"999\-99\-9999");
            // The result is ignored because every typed character here is a digit.
            typed.All(mask.AppendChar);
            // Moving to position 0 first makes the next call find the data, rather than relying on
            // where typing stopped.
            mask.Position = 0;

            // After "1", the next '3' lands in the second slot, giving "13". After "12" it lands
            // in the third slot, and the literal follows: "123-".
            mask.SetPositionToRightMostCharWithData();

            Assert.True(mask.AppendChar('3'));
            Assert.StartsWith(display, mask.DisplayValue);
        }
    }

    public class EngineTests
    {
        /// <summary>
        /// One opcode byte followed by the four bytes BitConverter gives in the machine's byte
        /// order.
        /// </summary>
        static byte[] Int(int value) { return new byte[] { (byte)UelOpcodeValue.LiteralInt32 }.Concat(BitConverter.GetBytes(value)).ToArray(); }
        static byte[] Dbl(double value) { return new byte[] { (byte)UelOpcodeValue.LiteralDouble }.Concat(BitConverter.GetBytes(value)).ToArray(); }
        /// <summary>
        /// A boolean literal is one opcode byte and one value byte, 1 or 0.
        /// </summary>
        static byte[] Bool(bool value) { return new byte[] { (byte)UelOpcodeValue.LiteralBool, (byte)(value ? 1 : 0) }; }
        /// <summary>
        /// The opcode is followed by a zero byte and the character count as single bytes, then the
        /// UTF-16 code units. Strings longer than 255 characters do not fit this helper's count
        /// byte.
        /// </summary>
        static byte[] Str(string value) { return new byte[] { (byte)UelOpcodeValue.LiteralString, 0, (byte)value.Length }.Concat(System.Text.Encoding.Unicode.GetBytes(value)).ToArray(); }

        /// <summary>
        /// Concatenates the parts into one program and runs it with no binder context. It asserts
        /// that exactly one value is left on the stack before popping it.
        /// </summary>
        static CalculationDataValue Eval(params object[] code)
        {
            var bytes = new List<byte>();
            foreach (object part in code)
            {
                // Byte arrays, including bare BitConverter operands, are copied as they are. Any
                // other part must be a boxed UelOpcodeValue, which becomes one byte.
                bytes.AddRange(part as byte[] ?? new[] { (byte)(UelOpcodeValue)part });
            }
            var engine = new CalcEngine();
            engine.Interpret(new Calculation(bytes.ToArray()), null, null);
            Assert.Equal(1, engine.StackSize);
            return engine.PopValue();
        }

        [Fact]
        public void ArithmeticOpcodes()
        {
            // The first value pushed is the left operand, so Subtract gives 3 - 4 = -1.
            Assert.Equal(7, Eval(Int(3), Int(4), UelOpcodeValue.Add).IntegerValue);
            Assert.Equal(-1, Eval(Int(3), Int(4), UelOpcodeValue.Subtract).IntegerValue);
            Assert.Equal(12, Eval(Int(3), Int(4), UelOpcodeValue.Multiply).IntegerValue);
            Assert.Equal(2.5, Eval(Dbl(5), Dbl(2), UelOpcodeValue.Divide).DoubleValue);
            Assert.Equal(-3, Eval(Int(3), UelOpcodeValue.Negate).IntegerValue);
            Assert.Equal(TypeCode.Decimal, Eval(Dbl(1.5), UelOpcodeValue.ConvertDecimal).ValueType);
            Assert.Equal(TypeCode.Double, Eval(Int(2), UelOpcodeValue.ConvertDouble).ValueType);
        }

        [Fact]
        public void MixedOperandsWithoutAnIntegerAreComputed()
        {
            // ConvertDecimal applies only to the top value, 2, so each of these operations
            // combines a double with a decimal. For example, 1.5 + 2 = 3.5.
            Assert.Equal(3.5, Eval(Dbl(1.5), Dbl(2), UelOpcodeValue.ConvertDecimal, UelOpcodeValue.Add).DoubleValue);
            Assert.Equal(3.5, Eval(Dbl(5.5), Dbl(2), UelOpcodeValue.ConvertDecimal, UelOpcodeValue.Subtract).DoubleValue);
            Assert.Equal(3.0, Eval(Dbl(1.5), Dbl(2), UelOpcodeValue.ConvertDecimal, UelOpcodeValue.Multiply).DoubleValue);
        }

        [Fact]
        public void ComparisonAndLogicOpcodes()
        {
            Assert.True(Eval(Int(3), Int(3), UelOpcodeValue.Equal).BoolValue);
            // Operands of different numeric types compare by value, so 3 differs from 4.0.
            Assert.True(Eval(Int(3), Dbl(4), UelOpcodeValue.NotEqual).BoolValue);
            Assert.True(Eval(Int(3), Int(4), UelOpcodeValue.Less).BoolValue);
            Assert.True(Eval(Int(5), Int(4), UelOpcodeValue.Greater).BoolValue);
            Assert.True(Eval(Int(4), Int(4), UelOpcodeValue.LessEqual).BoolValue);
            Assert.False(Eval(Int(3), Int(4), UelOpcodeValue.GreaterEqual).BoolValue);
            Assert.False(Eval(Bool(true), UelOpcodeValue.Not).BoolValue);
            Assert.False(Eval(Bool(true), Bool(false), UelOpcodeValue.And).BoolValue);
            Assert.True(Eval(Bool(true), Bool(false), UelOpcodeValue.Or).BoolValue);
            Assert.Equal("ab", Eval(Str("a"), Str("b"), UelOpcodeValue.StringConcat).StringValue);
        }

        [Fact]
        public void JumpsBreakAndBuiltInCalls()
        {
            // jmpf over the first literal when the condition is false
            Assert.Equal(2, Eval(Bool(false), UelOpcodeValue.JumpFalse, BitConverter.GetBytes(5), Int(1), Int(2)).IntegerValue);
            // An offset of 0 lands on the next instruction either way, so the taken jump still
            // pushes 1.
            Assert.Equal(1, Eval(Bool(true), UelOpcodeValue.JumpTrue, BitConverter.GetBytes(0), Int(1)).IntegerValue);
            // Break ends execution, so Int(2) is never pushed and the stack holds only 1.
            Assert.Equal(1, Eval(Int(1), UelOpcodeValue.Break, Int(2)).IntegerValue);
            // The runtime function index follows the opcode as a four-byte operand.
            Assert.Equal(3.0, Eval(Dbl(2.6), UelOpcodeValue.CallRuntime, BitConverter.GetBytes(4)).ToDouble());
        }

        [Fact]
        public void AnUnknownOpcodeIsAnEngineError()
        {
            var engine = new CalcEngine();
            // A program whose only byte is not a known opcode must throw rather than end quietly.
            Assert.Throws<EngineException>(() => engine.Interpret(new Calculation(new byte[] { 0x30 }), null, null));
        }

        [Fact]
        public void ChangingAnEntryInvalidatesAndRecomputesItsDependents()
        {
            // IsValid is checked first so the test starts from computed values.
            Binder binder = Sample.Filled();
            Entry total = Sample.Entry(binder, "F1040", "TotalIncome");
            Entry tax = Sample.Entry(binder, "F1040", "Tax");
            Assert.True(total.IsValid);

            // No Compute follows this assignment. Setting a value is expected to invalidate and
            // recompute TotalIncome, Tax and RefundDue, here giving 90000 + 1500.25 = 91500.25 and
            // a Tax of 9150.
            Sample.Entry(binder, "W2", "Wages").Value = "90000";

            Assert.Equal(91500.25, total.AsDouble);
            Assert.Equal(9150m, tax.AsDecimal);
            Assert.False(Sample.Entry(binder, "F1040", "RefundDue").AsBoolean);
        }

        [Fact]
        public void AnOverriddenCalculationKeepsTheUserValueAlsoWhenSavedAndLoaded()
        {
            Binder binder = Sample.Filled();
            Entry tax = Sample.Entry(binder, "F1040", "Tax");

            // Assigning a calculated entry marks it overridden. The later wage change and Compute
            // must then leave 10 in place, and the saved file must carry that state.
            tax.Value = "10";
            Sample.Entry(binder, "W2", "Wages").Value = "90000";
            binder.Compute();
            var stream = new MemoryStream();
            binder.Save(stream, new XmlBinderFormatter());
            stream.Position = 0;
            Entry loaded = Sample.Entry(Binder.Load(stream, new XmlBinderFormatter(), "Sample"), "F1040", "Tax");

            Assert.True(tax.IsOverridden);
            Assert.Equal(10m, tax.AsDecimal);
            Assert.True(loaded.IsOverridden);
            Assert.Equal(10m, loaded.AsDecimal);
        }

        [Fact]
        public void MalformedXmlIsNotLoaded()
        {
            var saved = new MemoryStream();
            Sample.Filled().Save(saved, new XmlBinderFormatter());
            // The stream covers only the first half of the saved bytes, so the XML breaks off
            // mid-document.
            var stream = new MemoryStream(saved.ToArray(), 0, (int)saved.Length / 2);

            Assert.Throws<System.Xml.XmlException>(() => Binder.Load(stream, new XmlBinderFormatter(), "Sample"));
        }
    }

    public class ViewAndValueTests
    {
        [Fact]
        public void AnEmptyFeatureSetIsCountedPrintedAndWritten()
        {
            Features empty = Features.Create();
            var stream = new MemoryStream();
            // The empty set is written and then read back to check that its serialized form holds
            // no items.
            empty.Write(new BinaryWriter(stream));
            stream.Position = 0;

            Assert.Equal(0, empty.Count);
            Assert.Equal(string.Empty, empty.ToString());
            Assert.Empty(Features.Read(new BinaryReader(stream)));
        }

        [Theory]
        [InlineData(2.0, true)]
        [InlineData(3.0, false)]
        public void ANumberIsCheckedAgainstLiteralsThatAreNotAllNumbers(double value, bool valid)
        {
            var result = new ValidationResult();

            // The literal list mixes "None" with a number. 2.0 matches the literal "2", 3.0
            // matches nothing, and the result object must agree with the return value.
            Assert.Equal(valid, new ValidationInfo(new[] { "None", "2" }).IsValueValid(value, result));
            Assert.Equal(valid, result.IsValid);
        }

        [Fact]
        public void ANumberIsClearedWithNull()
        {
            var value = new EntryValue(5.0);

            // Null clears a numeric value, and the change is recorded.
            value.Value = null;

            Assert.Null(value.Value);
            Assert.True(value.ValueChanged);
        }

        [Theory]
        [InlineData("de-DE", "de-DE")]
        [InlineData("Views", "")]
        public void AViewsFileTakesTheCultureOfItsFolder(string folder, string culture)
        {
            // A folder named after a culture sets that culture. Any other folder name gives the
            // invariant culture, whose Name is empty.
            Assert.Equal(culture, new FileViewFamilyData(Path.Combine(Path.GetTempPath(), folder, "Sample.views")).Culture.Name);
        }

        [Fact]
        public void AViewIsLoadedWithItsControlsInOrderAndItsNamesWhole()
        {
            // The non-ASCII names check that text survives the binary round trip in full. The
            // three controls of two element types check that order is kept.
            var view = new ViewDefinition
            {
                PackageName = "Sample", FamilyName = "SampleViews", CultureName = "de-DE", Name = "Einkünfte", DisplayName = "Steuererklärung",
                PrimaryForm = "F1040", Classification = "Form", Shortcut = string.Empty, DisplayShortcut = string.Empty
            };
            view.GuiElements.Add(new EditBoxElement { Id = 1 });
            view.GuiElements.Add(new CheckBoxElement { Id = 2 });
            view.GuiElements.Add(new EditBoxElement { Id = 3 });
            var stream = new MemoryStream();
            view.Save(stream);

            // ToArray copies the whole buffer whatever the position, so no rewind is needed before
            // loading.
            ViewDefinition loaded = ViewDefinition.Load(stream.ToArray());

            Assert.Equal(new[] { 1, 2, 3 }, loaded.GuiElements.Select(e => e.Id).ToArray());
            Assert.Equal("Einkünfte", loaded.Name);
            Assert.Equal("Steuererklärung", loaded.DisplayName);
        }

        [Fact]
        public void AViewWithoutShortcutsIsSavedAndLoaded()
        {
            var view = new ViewDefinition { PackageName = "Sample", FamilyName = "SampleViews", CultureName = "en-US", Name = "W2View", DisplayName = "W2", PrimaryForm = "W2", Classification = "Form" };
            var stream = new MemoryStream();
            view.Save(stream);

            ViewDefinition loaded = ViewDefinition.Load(stream.ToArray());

            Assert.Equal("W2View", loaded.Name);
            // A Shortcut that was never set loads back as an empty string, not null.
            Assert.Equal(string.Empty, loaded.Shortcut);
        }
    }
}
