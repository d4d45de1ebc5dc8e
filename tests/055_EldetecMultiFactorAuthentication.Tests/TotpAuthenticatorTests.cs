/*
 * Checks TotpAuthenticator against the RFC 6238 SHA-1 test secret, using a clock fixed to one
 * instant, a scripted screen that records what it was shown, and a dictionary-backed repository.
 * The tests cover how many time steps around the clock a code is accepted in, the refusal of
 * wrong, 8-digit or unpaired codes, pairing that shows and stores one Base32 secret, a cancelled
 * pairing that stores nothing, and the result of prompting for a code.
 */
using System;
using System.Collections.Generic;
using System.Security;
using Eldetec.MultiFactorAuthentication.Totp.Enum;
using Eldetec.MultiFactorAuthentication.Totp.Interfaces;
using Xunit;

namespace Eldetec.MultiFactorAuthentication.Totp.Tests
{
    public class TotpAuthenticatorTests
    {
        // RFC 6238's SHA-1 key "12345678901234567890" in Base32; at 1111111109 s its code ends 081804.
        private const string Secret = "GEZDGNBVGY3TQOJQGEZDGNBVGY3TQOJQ";
        private const long CodeTime = 1111111109;

        /// <summary>
        /// With 30-second steps, 1111111109 lies in step 37037036, which begins at 1111111080;
        /// 1111111020 begins step 37037034 and 1111110990 step 37037033, while 1111111140 and
        /// 1111111170 begin steps 37037038 and 37037039.
        /// </summary>
        [Theory]
        [InlineData(CodeTime, true)]
        [InlineData(CodeTime - 89, true)]   // two steps before the code's step
        [InlineData(CodeTime - 119, false)] // three steps before
        [InlineData(CodeTime + 31, true)]   // two steps after
        [InlineData(CodeTime + 61, false)]  // three steps after
        public void AcceptsTheCodeOnlyWithinTwoStepsOfTheClock(long unixTime, bool accepted)
        {
            var auth = Authenticator(unixTime, new Screen(), new Repository { ["alice"] = Secret });

            Assert.Equal(accepted, auth.AuthenticateUser("alice", "081804"));
        }

        [Theory]
        [InlineData("alice", "081805")]   // wrong code
        [InlineData("alice", "07081804")] // the 8-digit form of the right code
        [InlineData("carol", "081804")]   // a user with no secret
        public void RefusesWrongCodesAndUnpairedUsers(string user, string code)
        {
            var auth = Authenticator(CodeTime, new Screen(), new Repository { ["alice"] = Secret });

            Assert.False(auth.AuthenticateUser(user, code));
        }

        [Fact]
        public void PairingShowsTheSecretsUriAndSavesThatSecret()
        {
            var screen = new Screen { PairAnswer = PairResult.Paired };
            var repository = new Repository();
            var auth = Authenticator(CodeTime, screen, repository);

            Assert.Equal(PairResult.Paired, auth.PromptUserForPairing("alice@example.com", "Tax App"));

            // 52 unpadded Base32 characters encode 32 bytes, since 256 bits / 5 = 51.2, rounded
            // up.
            Assert.Equal(52, screen.ShownSecret.Length);
            // The label is issuer:account with the space and @ percent-encoded, and the issuer is
            // repeated as a parameter.
            Assert.Equal("otpauth://totp/Tax%20App:alice%40example.com?secret=" + screen.ShownSecret + "&issuer=Tax%20App", screen.ShownUri);
            // The repository keeps the very secret the screen showed, so a scanned code would
            // match.
            Assert.Equal(screen.ShownSecret, repository.Plain("alice@example.com"));
            Assert.True(auth.IsTotpPaired("alice@example.com"));
        }

        [Fact]
        public void CancelledPairingSavesNothing()
        {
            var repository = new Repository();
            var auth = Authenticator(CodeTime, new Screen { PairAnswer = PairResult.Cancelled }, repository);

            Assert.Equal(PairResult.Cancelled, auth.PromptUserForPairing("alice", "Tax App"));

            // The repository is a dictionary, so being empty means SetTotpSecret was never called.
            Assert.Empty(repository);
            Assert.False(auth.IsTotpPaired("alice"));
        }

        [Theory]
        [InlineData("alice", "081804", AuthenticationResult.Success, true)]
        [InlineData("alice", "123456", AuthenticationResult.Failed, true)]
        [InlineData("alice", "", AuthenticationResult.Cancelled, true)]
        [InlineData("carol", "081804", AuthenticationResult.Failed, false)] // unpaired: never asked
        public void PromptForCodeChecksTheTypedCode(string user, string typed, AuthenticationResult expected, bool asked)
        {
            var screen = new Screen { TypedCode = typed };
            var auth = Authenticator(CodeTime, screen, new Repository { ["alice"] = Secret });

            Assert.Equal(expected, auth.PromptUserForTotp(user));
            Assert.Equal(asked, screen.Asked);
        }

        private static TotpAuthenticator Authenticator(long unixTime, ITotpUiProvider screen, ITotpRepository repository) =>
            new TotpAuthenticator(screen, repository, new FixedClock(DateTimeOffset.FromUnixTimeSeconds(unixTime)), null);

        /// <summary>
        /// Returns the same instant on every GetUtcNow call, so every code check sees one fixed
        /// time.
        /// </summary>
        private class FixedClock : TimeProvider
        {
            private readonly DateTimeOffset _now;
            public FixedClock(DateTimeOffset now) { _now = now; }
            public override DateTimeOffset GetUtcNow() => _now;
        }

        private class Screen : ITotpUiProvider
        {
            public PairResult PairAnswer;
            public string TypedCode, ShownUri, ShownSecret;
            public bool Asked;

            public PairResult PromptToPairAuthenticator(string totpUrl, string base32Secret)
            {
                ShownUri = totpUrl;
                ShownSecret = base32Secret;
                return PairAnswer;
            }

            public string PromptForTotpCode()
            {
                // Set only when the authenticator actually asks for a code, so unpaired users
                // leave it false.
                Asked = true;
                return TypedCode;
            }
        }

        /// <summary>
        /// Stores secrets as plain Base32 strings; a user without an entry gets null, which is how
        /// carol counts as unpaired.
        /// </summary>
        private class Repository : Dictionary<string, string>, ITotpRepository
        {
            public SecureString GetTotpSecret(string userId)
            {
                if (!TryGetValue(userId, out var plain))
                    return null;
                var secret = new SecureString();
                foreach (var c in plain)
                    secret.AppendChar(c);
                return secret;
            }

            public void SetTotpSecret(string userId, SecureString base32Secret) =>
                this[userId] = new System.Net.NetworkCredential("", base32Secret).Password;

            public string Plain(string userId) => this[userId];
        }
    }
}
