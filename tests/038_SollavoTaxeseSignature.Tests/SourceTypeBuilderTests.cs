/*
 * Checks that BuildTypeFromSource copies set source properties onto a target passed by ref. Names
 * match in any case, null source values leave the target as it was, and a copied value turns on
 * the target's matching Specified flag.
 */
using Sollavo.Taxes.eSignature.Utils;
using Xunit;

namespace SollavoTaxeseSignature.Tests
{
    public class SourceTypeBuilderTests
    {
        public class Source { public string firstName { get; set; } public string Email { get; set; } public decimal? Amount { get; set; } }
        public class Target { public string FirstName { get; set; } public string Email { get; set; } public decimal Amount { get; set; } public bool AmountSpecified { get; set; } }

        [Fact]
        public void Copies_set_values_by_name_in_any_case_and_marks_them_specified()
        {
            object target = new Target { Email = "kept@example.com" };

            // Email is null in the source, so the target's existing Email must survive. Amount is
            // decimal? here and decimal on the target.
            SourceTypeBuilder.BuildTypeFromSource(new Source { firstName = "Ann", Amount = 12.5m }, ref target);

            var built = (Target)target;
            Assert.Equal("Ann", built.FirstName);
            Assert.Equal("kept@example.com", built.Email);
            Assert.Equal(12.5m, built.Amount);
            Assert.True(built.AmountSpecified);
        }
    }
}
