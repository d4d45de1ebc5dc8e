/*
 * Tests ETL engine parts as the mapping step uses them: option parsing, the parent-child rules of
 * the value node tree, path resolution, custom slot factories that hold data until
 * DoPostProcessing, and regrouping in the binding pool. Factories are fed through CreateSlot with
 * a pass-through parent factory shared with the foreign-transactions tests. PostProcess then
 * collects the leaves they wrote as "slot=value" strings.
 */
using System;
using System.Linq;
using Sollavo.Etl.Model;
using Sollavo.Etl.Processing;
using Sollavo.Etl.Processing.Custom;
using Sollavo.Etl.Processing.Visitors;
using Xunit;
using ParentFactory = Sollavo.Etl.AgencyEx.Tests.ForeignTransactionsSlotFactoryTests.ParentFactory;

namespace Sollavo.Etl.AgencyEx.Tests
{
    /// <summary>
    /// The engine's own options, node model and slot factories, as the mapping step uses them.
    /// </summary>
    public class EtlProcessingTests
    {
        readonly EtlEngine _engine = new EtlEngine();

        /// <summary>
        /// Binds the source slot to the destination and pairs the binding with an element at the
        /// source slot that holds the value.
        /// </summary>
        static Tuple<Binding, IDataElement> Data(string source, object value, string destination = "Return/Amt")
        {
            return Tuple.Create(new Binding(DataSlot.Parse(source), DataSlot.Parse(destination)), (IDataElement)new DataElement(DataSlot.Parse(source), value));
        }

        /// <summary>The slot and value of every leaf a factory's post processing wrote.</summary>
        string[] PostProcess(CustomSlotFactoryBase factory)
        {
            var builder = new DataSlotMappingNodeBuilder("MEF.IND", _engine.CreateSession(null));
            factory.DoPostProcessing(builder);
            var written = new DictionaryDataElementSet();
            // The visitor turns the builder's nodes into data elements in the written set.
            builder.Visit(new NodeToDataElementTransformingVisitor2(written));
            return written.Elements.Select(e => e.Slot.Id + "=" + e.Value).ToArray();
        }

        [Theory]
        [InlineData("--Connection=Server=db;Port=5", "Connection", "Server=db;Port=5")]
        [InlineData("Verbose", "Verbose", null)]
        public void AnOptionsValueIsAllAfterTheFirstEqualsSign(string text, string name, string value)
        {
            // The leading "--" is dropped and the text is split at the first '=' only, so the
            // value keeps its own "Server=db;Port=5". Text with no '=' gives a null value.
            var option = Options.Parse(text);

            Assert.Equal(name, option.Name);
            Assert.Equal(value, option.Value);
        }

        [Fact]
        public void ANodeCanBeAddedAndAfterRemovalStandsAlone()
        {
            var root = new ValueNode(null, new DataSlotSegment("Return"));
            var child = new ValueNode(null, new DataSlotSegment("Amt"));

            root.AddChild(child);
            Assert.Equal(root, child.Parent);
            // The child already has a parent, so adding it to another node throws.
            Assert.Throws<EtlException>(() => new ValueNode(null, new DataSlotSegment("Other")).AddChild(child));

            root.RemoveChild(child);
            Assert.Null(child.Parent);
            // Once detached, the child's slot is only its own segment, "Amt", and no longer
            // includes "Return".
            Assert.Equal("Amt", child.Slot.Id);
        }

        [Fact]
        public void ASlotOfTheStartingNodeAloneResolvesToThatNode()
        {
            var root = new ValueNode(null, new DataSlotSegment("Return"));

            // A path made only of the root's own segment resolves to the root; a different name
            // resolves to nothing.
            Assert.Equal(new[] { root }, ValueNodeResolver.Resolve(root, DataSlot.Parse("Return")));
            Assert.Empty(ValueNodeResolver.Resolve(root, DataSlot.Parse("Other")));
        }

        [Fact]
        public void The4562SummaryComesAfterEveryPageWhateverTheOrder()
        {
            var factory = new Custom4562SlotFactory();
            const string Destination = "Return/ReturnData/IRS4562/MilesAmt";

            // The summary is held back until every page has been seen.
            Assert.Null(factory.CreateSlot(DataSlot.Parse(Destination), Data("US/M/X4562[1]/MILES", "10", Destination), 1, new ParentFactory()));
            // The two pages take instances 1 and 2, so the summary, which is held until
            // post-processing, is written at instance 3.
            foreach (var page in new[] { "US/M/X4562-1[1]/MILES", "US/M/X4562-1[2]/MILES" })
            {
                factory.CreateSlot(DataSlot.Parse(Destination), Data(page, "5", Destination), 1, new ParentFactory());
            }

            Assert.Equal(new[] { "Return/ReturnData/IRS4562[3]/MilesAmt=10" }, PostProcess(factory));
        }

        [Fact]
        public void ASecondPostProcessingWritesOnlyWhatCameSince()
        {
            var factory = new ScheduleESlotFactory();
            const string Destination = "Return/PropertyRealEstAndRoyaltyGroup/Other/OtherExpenseAmt";

            factory.CreateSlot(DataSlot.Parse(Destination), Data("US/M/SCH-E&1/X-TYPEA", "100", Destination), 1, new ParentFactory());
            Assert.Equal(new[] { Destination + "=100" }, PostProcess(factory));

            factory.CreateSlot(DataSlot.Parse(Destination), Data("US/M/SCH-E&1/X-TYPEA", "200", Destination), 1, new ParentFactory());
            // Only 200 is written the second time, so the value 100 written by the first
            // post-processing is not repeated.
            Assert.Equal(new[] { Destination + "=200" }, PostProcess(factory));
        }

        [Fact]
        public void AGroupedSourceBoundTwiceIsRegroupedOnce()
        {
            var pool = new BindingPool("Default");
            pool.Add(new Binding(DataSlot.Parse("US/M/F/AMT").ToNonInstanceSlot(), DataSlot.Parse("Return/Amt")));
            // The same non-instance source is bound to two destinations, so the element passes
            // through two bindings.
            pool.Add(new Binding(DataSlot.Parse("US/M/F/AMT").ToNonInstanceSlot(), DataSlot.Parse("Return/Total")));
            var segments = DataSlot.Parse("US/M/F[2]/AMT").Segments.ToList();
            // The segments of "US/M/F[2]/AMT" are US, M, F[2] and AMT, so index 3 is AMT, which
            // gets element group 3.
            segments[3].ElementGroup = 3;
            var element = new DataElement(new DataSlot(segments), "7");
            var input = new DictionaryDataElementSet();
            input.Add(element);

            new DataSlotMappingElementProcessor(pool).Process(new DataElementProcessorContext("MEF.IND", _engine.CreateSession(null), input, null), input);

            // Group 3 of copy 2, with one field per copy: 3 / 2 + 1 = 2.
            Assert.Equal(2, element.Slot.LastSegment.ElementGroup);
            // OriginalElementGroup keeps the group the element came in with.
            Assert.Equal(3, element.Slot.LastSegment.OriginalElementGroup);
        }

        [Fact]
        public void AShiftedFormSharesItsGroupsCopy()
        {
            var factory = new WIFSchFCAFactory("WISchFCA");
            factory.AddGroup(true, "WIAFCA-1", "WIAFCA-3");
            Func<string, string> slotOf = source =>
                factory.CreateSlot(DataSlot.Parse("Return/WISchFCA/Amt"), Data(source, "1"), 1, new ParentFactory()).Id;

            // Copy 0 of WIAFCA-3 maps to the same slot as copy 1 of WIAFCA-1, while different
            // copies of WIAFCA-1 stay on separate slots.
            Assert.Equal(slotOf("US/M/WIAFCA-1[1]/AMT"), slotOf("US/M/WIAFCA-3[0]/AMT"));
            Assert.NotEqual(slotOf("US/M/WIAFCA-1[1]/AMT"), slotOf("US/M/WIAFCA-1[2]/AMT"));
        }
    }
}
