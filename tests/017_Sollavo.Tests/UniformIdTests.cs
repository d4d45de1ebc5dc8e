/*
 * Checks UniformId.Matches: two ids on the simple root axis with null values match each other,
 * while an id on the relative axis does not match a root id.
 */
using Sollavo.Core.UniformId;
using Xunit;

namespace Sollavo.Tests
{
    public class UniformIdTests
    {
        [Fact]
        public void IdsOnAnAxisWithoutValuesMatch()
        {
            var root = new UniformId(null, UniformId.SimpleRootUniformIdAxis, null);
            Assert.True(root.Matches(new UniformId(null, UniformId.SimpleRootUniformIdAxis, null)));
            var relative = new UniformId(null, UniformId.RelativeUniformIdAxis, null);
            Assert.False(relative.Matches(root));
        }
    }
}
