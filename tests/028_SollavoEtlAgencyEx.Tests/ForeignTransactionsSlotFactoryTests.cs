using System;
using System.ComponentModel.Composition.Hosting;
using Sollavo.Etl.Processing;
using Xunit;

namespace Sollavo.Etl.AgencyEx.Tests
{
    /// <summary>
    /// The plug-in as the engine finds it: exported to the engine's catalog, picked by the session
    /// target and the destination path, then run over the slot its parent factory makes.
    /// </summary>
    public class ForeignTransactionsSlotFactoryTests
    {
        const string Path = "Return/ReturnData/IRS1120SScheduleK1/ForeignTransactions/ForeignTransactionDetail/";

        /// <summary>The slot factory the engine falls back to: the destination as it is.</summary>
        internal class ParentFactory : ISlotFactory
        {
            public DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> data, int sequence, ISlotFactory parentFactory = null) { return destSlot; }
            public void DoPostProcessing(DataSlotMappingNodeBuilder builder) { }
        }

        static ISlotFactoryCache CacheFor(string target)
        {
            var engine = new EtlEngine();
            engine.AddExportProvider(new CatalogExportProvider(new AssemblyCatalog(typeof(CustomScheduleK1ForeignTransactionsSlotFactory).Assembly)));
            return new MefSlotFactoryCache(target, engine.CreateSession(null));
        }

        [Fact]
        public void CodeAndAmountMoveToTheNextDetailRow()
        {
            var factory = CacheFor("MEF.CC").GetFactory(DataSlot.Parse(Path + "Code"));
            Assert.IsType<CustomScheduleK1ForeignTransactionsSlotFactory>(factory);

            Assert.Equal(Path.Replace("Detail/", "Detail[3]/") + "Amount", factory.CreateSlot(DataSlot.Parse(Path.Replace("Detail/", "Detail[2]/") + "Amount"), null, 1, new ParentFactory()).Id);
            Assert.Equal(Path.Replace("Detail/", "Detail[2]/") + "Country", factory.CreateSlot(DataSlot.Parse(Path.Replace("Detail/", "Detail[2]/") + "Country"), null, 1, new ParentFactory()).Id);
        }

        [Fact]
        public void OtherTargetsDoNotGetItAndItNeedsAParent()
        {
            Assert.Null(CacheFor("MEF.IND").GetFactory(DataSlot.Parse(Path + "Code")));
            Assert.Throws<ArgumentNullException>(() => new CustomScheduleK1ForeignTransactionsSlotFactory().CreateSlot(DataSlot.Parse(Path + "Code"), null, 1));
        }
    }
}
