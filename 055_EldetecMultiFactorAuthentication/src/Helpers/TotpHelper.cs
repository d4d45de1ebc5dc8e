namespace Eldetec.MultiFactorAuthentication.Totp.Helpers
{
    using System;
    using System.Security;
    using System.Security.Cryptography;

    internal class TotpHelper
    {
        /// <summary>
        /// The Unix epoch, 1970-01-01T00:00:00Z.
        /// </summary>
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The number of digits in a code, the default of the otpauth setup link.
        /// </summary>
        private const int CodeDigits = 6;

        /// <summary>
        /// Indexed by digit count; entries below four are zero, so those lengths would divide by
        /// zero.
        /// </summary>
        private static readonly int[] DigitsDivisor = new int[] {
            0,
            0,
            0,
            0,
            (int)Math.Pow(10, 4),
            (int)Math.Pow(10, 5),
            (int)Math.Pow(10, 6),
            (int)Math.Pow(10, 7),
            (int)Math.Pow(10, 8),
            (int)Math.Pow(10, 9)
            };

        public enum OneTimePasswordAlgorithm
        {
            // WARNING: do not change this list because of backwards version compatibility
            Sha1,

            Sha256,

            Sha512
        }

        #region Methods

        public static string CreateBase32Secret()
        {
            // 32 random bytes make a 256-bit key, encoded as 52 Base32 characters.
            byte[] bytes = new byte[32];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }

            return Base32.ToBase32String(bytes);
        }

        public static bool VerifyTotp(
            System.TimeProvider timeProvider,
            SecureString secret,
            string codeString,
            long timeStep,
            OneTimePasswordAlgorithm algorithm,
            long counterFrom,
            long counterTo)

        {
            // The secret key is stored in RAM as a byte[] array, so we can wipe it out after use
            var key = ToByteArray(secret);

            // Make sure the code has the expected number of digits
            codeString = codeString.Trim();
            int length = codeString.Length;
            // Only six-digit codes pass, so a leading zero must be typed, e.g. "012345".
            if (length != CodeDigits || DigitsDivisor.Length <= length)
            {
                return false;
            }

            // Make sure the code is actually a number
            int code;
            if (!int.TryParse(codeString, out code))
            {
                return false;
            }

            var now = timeProvider.GetUtcNow().Ticks;

            // Determine the counter value (which is time in timeStep second intervals)
            long counter = (now - Epoch.Ticks) / TimeSpan.TicksPerSecond / timeStep;

            var ret = false;

            // Every window is checked with no early exit, and the key is cleared only after the
            // loop.
            for (long i = counterFrom; i <= counterTo; i++)
            {
                if (GetCode(key, algorithm, counter + i, length) == code)
                {
                    ret = true;
                }
            }

            // Wipe out the secret key
            Array.Clear(key, 0, key.Length);

            return ret;
        }

        private static int GetCode(
            byte[] key,
            OneTimePasswordAlgorithm algorithm,
            long counter,
            int digits)
        {
            // See network byte ordering
            var counterBytes = BitConverter.GetBytes(counter);
            // The counter is hashed as 8 big-endian bytes.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(counterBytes, 0, 8);
            }

            HMAC hmacAlg = null;

            byte[] mac;

            try
            {
                switch (algorithm)
                {
                    case OneTimePasswordAlgorithm.Sha1:
                        hmacAlg = new HMACSHA1(key);
                        break;

                    case OneTimePasswordAlgorithm.Sha256:
                        hmacAlg = new HMACSHA256(key);
                        break;

                    case OneTimePasswordAlgorithm.Sha512:
                        hmacAlg = new HMACSHA512(key);
                        break;

                    default:
                        throw new NotImplementedException();
                }

                // Create the other byte arrays we need to do our work
                mac = hmacAlg.ComputeHash(counterBytes);
            }
            finally
            {
                hmacAlg?.Dispose();
            }

            // The low four bits of the last MAC byte pick where four bytes are read; 0x7f clears
            // the sign bit so the value is never negative.
            var offset = mac[mac.Length - 1] & 0xf;
            var value = new byte[] {
                (byte)(mac[offset] & 0x7f),
                mac[offset + 1],
                mac[offset + 2],
                mac[offset + 3] };

            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(value, 0, 4);
            }

            var truncatedHash = BitConverter.ToInt32(value, 0);

            // Keeps the low digits, e.g. 1234567890 becomes 567890 for six digits.
            return truncatedHash % DigitsDivisor[digits];
        }

        public static SecureString ToSecureString(string plainStr)
        {
            var secureString = new SecureString();

            // Clearing a newly created SecureString has no effect; it is already empty.
            secureString.Clear();
            foreach (var c in plainStr)
            {
                secureString.AppendChar(c);
            }

            return secureString;
        }

        public static byte[] ToByteArray(SecureString secret)
        {
            if (secret == null)
            {
                throw new ArgumentNullException("secret");
            }

            return Helpers.Base32.FromBase32SecureString(secret);
        }

        #endregion Methods
    }
}
