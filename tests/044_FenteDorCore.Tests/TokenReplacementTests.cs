/*
 * Checks that token replacement changes every use of a builtin token, not just the first, by
 * expanding the base-directory token twice around a semicolon.
 */
using System;
using Xunit;

namespace FenteDor.Core.Tests
{
    public class TokenReplacementTests
    {
        [Fact]
        public void ATokenUsedTwiceIsReplacedBothTimes()
        {
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;

            string value = new TokenReplacement().Process("${builtin:BaseDirectory};${builtin:BaseDirectory}", TokenReplacementOptions.Replace);

            Assert.Equal(baseDirectory + ";" + baseDirectory, value);
        }
    }
}
