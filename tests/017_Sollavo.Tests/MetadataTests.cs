/*
 * Registers this assembly's metadata provider class through an assembly attribute, then checks
 * that its descriptor can be looked up by name regardless of case.
 */
using Sollavo.Core.Metadata;
using Xunit;

[assembly: MetadataProviderClass(typeof(Sollavo.Tests.MetadataTests.Provider))]

namespace Sollavo.Tests
{
    public class MetadataTests
    {
        public static class Provider
        {
            public static readonly MetadataTypeDescriptor Year = new MetadataTypeDescriptor { Name = "MetadataTests.Year", IntrinsicType = typeof(string) };
        }

        [Fact]
        public void DescriptorsOfAnAssemblysProviderAreRegistered()
        {
            Assert.Same(Provider.Year, MetadataTypeDescriptorRegistry.Parse("metadatatests.year"));
        }
    }
}
