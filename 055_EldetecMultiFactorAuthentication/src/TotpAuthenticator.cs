/*
 * Runs the pairing and code-checking flows for time-based one-time passwords through three
 * collaborators: a UI provider for prompts, a repository holding each user's base32 secret, and a
 * time provider giving the current time for checks. Pairing creates a random secret, shows it as
 * an otpauth link and stores it unless the user cancels. Checking fetches the stored secret and
 * verifies the code with TotpHelper. Each interface method catches every exception, logs it
 * through the optional logger and returns a failure value instead of throwing.
 */
namespace Eldetec.MultiFactorAuthentication.Totp
{
    using System;
    using Microsoft.Extensions.Logging;
    using Eldetec.MultiFactorAuthentication.Totp.Enum;
    using Eldetec.MultiFactorAuthentication.Totp.Helpers;
    using Eldetec.MultiFactorAuthentication.Totp.Interfaces;

    public class TotpAuthenticator : ITotpAuthenticator
    {
        private readonly ITotpUiProvider _uiProvider;
        private readonly ITotpRepository _repository;
        private readonly System.TimeProvider _timeProvider;
        /// <summary>
        /// May be null; every log call goes through the null-conditional operator.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// No argument is checked here; a null collaborator shows up later as an exception that the
        /// calling method catches and logs.
        /// </summary>
        public TotpAuthenticator(ITotpUiProvider uiProvider, ITotpRepository repository, System.TimeProvider timeProvider, ILogger logger)
        {
            this._uiProvider = uiProvider;
            this._repository = repository;
            this._timeProvider = timeProvider;
            this._logger = logger;
        }

        #region Methods

        /// <summary>
        /// Checks a code the caller already has, without prompting; true only when a secret is
        /// stored and the code matches.
        /// </summary>
        public bool AuthenticateUser(string userId, string totpCode)
        {
            try
            {
                // These throws land in the catch below, so empty input yields false, not an
                // exception.
                if (string.IsNullOrEmpty(userId))
                {
                    throw new ArgumentNullException(nameof(userId));
                }

                if (string.IsNullOrEmpty(totpCode))
                {
                    throw new ArgumentNullException(nameof(totpCode));
                }

                var totpSecret = this._repository.GetTotpSecret(userId);

                // 30-second steps with HMAC-SHA1, trying counters from two below to two above the
                // current one, so five windows pass; e.g. at Unix time 95 s the counter is 3 and
                // counters 1 to 5 are tried. The code must be exactly six digits after trimming.
                return totpSecret != null
                    && TotpHelper.VerifyTotp(
                        this._timeProvider,
                        totpSecret,
                        totpCode,
                        timeStep: 30,
                        algorithm: TotpHelper.OneTimePasswordAlgorithm.Sha1,
                        counterFrom: -2,
                        counterTo: 2);
            }
            catch (Exception ex)
            {
                this._logger?.LogError(ex, $"{DateTime.UtcNow}: Error in TotpAuthenticator.AuthenticateUser: {ex.Message}");
            }

            // either user not found or totp didn't match
            return false;
        }

        /// <summary>
        /// A user counts as paired exactly when the repository returns a non-null secret; a
        /// repository failure also reads as unpaired.
        /// </summary>
        public bool IsTotpPaired(string userId)
        {
            try
            {
                if (string.IsNullOrEmpty(userId))
                {
                    throw new ArgumentNullException(nameof(userId));
                }

                return this._repository.GetTotpSecret(userId) != null;
            }
            catch (Exception ex)
            {
                this._logger?.LogError(ex, $"{DateTime.UtcNow}: Error in TotpAuthenticator.IsTotpPaired: {ex.Message}");
            }

            return false;
        }

        /// <summary>
        /// Makes a fresh 32-byte secret (52 base32 characters) and gives the UI both the otpauth
        /// URL, with the application as label prefix and issuer, and the raw secret.
        /// </summary>
        public PairResult PromptUserForPairing(string userId, string applicationName)
        {
            try
            {
                PairResult result = PairResult.NotPaired;

                if (string.IsNullOrEmpty(userId))
                {
                    throw new ArgumentNullException(nameof(userId));
                }

                if (string.IsNullOrEmpty(applicationName))
                {
                    throw new ArgumentNullException(nameof(applicationName));
                }

                // Get Base32 secret
                String b32Secret = TotpHelper.CreateBase32Secret();

                // Get OTP URL for codes
                string totpUrl = String.Concat(
                    "otpauth://totp/",
                    Uri.EscapeDataString(applicationName),
                    ":",
                    Uri.EscapeDataString(userId),
                    "?secret=",
                    b32Secret,
                    "&issuer=",
                    Uri.EscapeDataString(applicationName));

                // display the QRCoded OTP
                result = _uiProvider.PromptToPairAuthenticator(totpUrl, b32Secret);

                // Only Cancelled skips storage; any other UI result, NotPaired included, goes on
                // to save the secret and return Paired.
                if (result == PairResult.Cancelled)
                {
                    // dont save the secret, simply return
                    return result;
                }

                // If OK, save User/Secret in database and return Success
                this._repository.SetTotpSecret(userId, TotpHelper.ToSecureString(b32Secret));

                this._logger?.LogInformation($"{DateTime.UtcNow}: Saved TotpSecret into repository.");

                return PairResult.Paired;
            }
            catch (Exception ex)
            {
                this._logger?.LogError(ex, $"{DateTime.UtcNow}: Error in TotpAuthenticator.PromptUserForPairing: {ex.Message}");
            }

            // Reached only through the catch, e.g. when saving fails, so an unsaved secret is
            // never reported as paired.
            return PairResult.NotPaired;
        }

        /// <summary>
        /// Fetches the secret before prompting, so an unpaired user fails without seeing the
        /// prompt.
        /// </summary>
        public AuthenticationResult PromptUserForTotp(string userId)
        {
            try
            {
                if (string.IsNullOrEmpty(userId))
                {
                    throw new ArgumentNullException(nameof(userId));
                }

                // Get Secret from repository
                var totpSecret = this._repository.GetTotpSecret(userId);

                // A missing secret returns Failed, not Cancelled.
                if (totpSecret == null)
                {
                    this._logger?.LogInformation($"{DateTime.UtcNow}: Pairing did not happen properly please try again");

                    // didn't get secret?
                    return AuthenticationResult.Failed;
                }

                string totpCode = this._uiProvider.PromptForTotpCode();

                // A null or empty entry is taken as the user backing out.
                if (string.IsNullOrEmpty(totpCode))
                {
                    // Cancelled
                    return AuthenticationResult.Cancelled;
                }

                // Same parameters as AuthenticateUser, so both paths accept the same codes.
                bool otpValid = TotpHelper.VerifyTotp(
                    this._timeProvider,
                    totpSecret,
                    totpCode,
                    timeStep: 30,
                    algorithm: TotpHelper.OneTimePasswordAlgorithm.Sha1,
                    counterFrom: -2,
                    counterTo: 2);

                // If so return SUCCESS else return FAILURE
                return otpValid ? AuthenticationResult.Success : AuthenticationResult.Failed;
            }
            catch (Exception ex)
            {
                this._logger?.LogError(ex, $"{DateTime.UtcNow}: Error in TotpAuthenticator.PromptUserForTotp: {ex.Message}");
            }

            // Exceptions from any step, the UI prompt included, end here as Failed.
            return AuthenticationResult.Failed;
        }
        #endregion Methods
    }
}
