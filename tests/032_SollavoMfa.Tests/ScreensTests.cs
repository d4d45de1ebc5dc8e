/*
 * Drives the sign-in screens as a user would. Each test queues an action with AtNextScreen and
 * then calls a blocking prompt on the authenticator; a WinForms timer runs the action once the
 * screen is visible. The authenticator is wired to the screen provider, to a repository loaded
 * from a temporary secrets file, and to a clock fixed at one instant, so the valid code is known
 * in advance. Pairing results are confirmed by loading the file into a second repository.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Eldetec.MultiFactorAuthentication.Totp;
using Eldetec.MultiFactorAuthentication.Totp.Enum;
using Xunit;
using ZXing;

namespace Sollavo.Mfa.Tests
{
    /// <summary>Sign-in as the program joins it: the engine, the screens (under Xvfb) and the secrets file.</summary>
    public class ScreensTests : IDisposable
    {
        // RFC 6238's SHA-1 key in Base32; at 1111111109 s its code ends 081804.
        private readonly string _file = Path.GetTempFileName();
        /// <summary>
        /// Loaded from _file in the constructor; pairing saves back to that same file.
        /// </summary>
        private readonly TotpReppository _repository = new TotpReppository();
        private readonly TotpUiProvider _screens = new TotpUiProvider();
        private readonly TotpAuthenticator _auth;

        public ScreensTests()
        {
            File.WriteAllText(_file, "{ \"alice\": \"GEZDGNBVGY3TQOJQGEZDGNBVGY3TQOJQ\" }");
            _repository.Load(_file);
            // The clock never moves, so every code check sees the same time step.
            _auth = new TotpAuthenticator(_screens, _repository, new FixedClock(DateTimeOffset.FromUnixTimeSeconds(1111111109)), null);
        }

        public void Dispose() => File.Delete(_file);

        [Fact]
        public void PairingScreenShowsTheSecretsQrCodeAndItsButtonsEndOrCancelPairing()
        {
            string shownUri = null, manualCode = null;
            AtNextScreen(form =>
            {
                // The QR code is decoded back from the shown bitmap. If nothing decodes, ?. yields
                // null and the URI comparison fails.
                shownUri = new BarcodeReader().Decode((Bitmap)Find<PictureBox>(form, "imgBarCode").Image)?.Text;
                manualCode = Find<TextBox>(form, "txtManualCode").Text;
                // Clicking continue completes pairing, so the prompt below returns Paired.
                Find<Button>(form, "btnContinue").PerformClick();
            });
            Assert.Equal(PairResult.Paired, _auth.PromptUserForPairing("bob", "Tax App"));
            // The code shown for manual entry is the secret carried in the URI, and the space in
            // the issuer is percent-encoded.
            Assert.Equal("otpauth://totp/Tax%20App:bob?secret=" + manualCode + "&issuer=Tax%20App", shownUri);
            var saved = new TotpReppository();
            saved.Load(_file);
            // NetworkCredential turns the stored SecureString back into plain text for the
            // comparison.
            Assert.Equal(manualCode, new NetworkCredential("", saved.GetTotpSecret("bob")).Password);

            AtNextScreen(form => Find<Button>(form, "btnCancel").PerformClick());
            Assert.Equal(PairResult.Cancelled, _auth.PromptUserForPairing("carol", "Tax App"));
            // A cancelled pairing stores nothing for that user.
            Assert.False(_auth.IsTotpPaired("carol"));
        }

        [Fact]
        public void CodeScreenVerifiesOnlyAFullCodeAndCancels()
        {
            // Both flags start true, so the asserts fail unless the screen handler ran and set
            // them.
            bool verifyOnFiveDigits = true, errorShown = true;
            AtNextScreen(form =>
            {
                errorShown = Find<Label>(form, "lblErrorMsg").Visible;
                // With only five digits, Verify stays disabled; typing the sixth digit enables it.
                Find<TextBox>(form, "txtCode").Text = "08180";
                verifyOnFiveDigits = Find<Button>(form, "btnVerify").Enabled;
                Find<TextBox>(form, "txtCode").Text = "081804";
                Find<CheckBox>(form, "chkRememberMe").Checked = true;
                Find<Button>(form, "btnVerify").PerformClick();
            });
            // The typed code matches the fixed clock, so the prompt returns Success and carries
            // the checked remember-me box into RememberMe.
            Assert.Equal(AuthenticationResult.Success, _auth.PromptUserForTotp("alice"));
            Assert.False(verifyOnFiveDigits);
            Assert.False(errorShown);
            Assert.True(_screens.RememberMe);

            // The counter is static and shared. A nonzero value makes the screen open with its
            // error label showing, and it is set back to zero at the end so later tests see no
            // refused code.
            Wrapper.InvalidTotpCodeCounter.InvalidCodeCounter = 1; // as the program counts a refused code
            AtNextScreen(form =>
            {
                errorShown = Find<Label>(form, "lblErrorMsg").Visible;
                Find<TextBox>(form, "txtCode").Text = "081804";
                Find<Button>(form, "btnCancel").PerformClick();
            });
            // Cancelling returns Cancelled and clears RememberMe, even with a valid code typed.
            Assert.Equal(AuthenticationResult.Cancelled, _auth.PromptUserForTotp("alice"));
            Assert.True(errorShown);
            Assert.False(_screens.RememberMe);
            Wrapper.InvalidTotpCodeCounter.InvalidCodeCounter = 0;
        }

        /// <summary>Acts, as the user, on the next screen that opens; closes it if the act left it open.</summary>
        private static void AtNextScreen(Action<Form> act)
        {
            // This timer's ticks are raised through the calling thread's message loop, so they
            // fire only while the prompt's screen is pumping messages, and the action touches the
            // controls on their own thread.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The last visible open form is taken as the newest screen. Until one appears, the
                // tick returns and the timer keeps polling every 100 ms.
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (form == null)
                    return;
                // Disposing the timer before acting makes the action run only once, even if it
                // outlasts a tick.
                timer.Dispose();
                try { act(form); }
                catch (Exception) { }
                finally
                {
                    // Closing a screen that is still visible lets the blocking prompt return.
                    if (form.Visible)
                        form.Close();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Controls are searched recursively by name; Single throws if the name is missing or
        /// appears more than once.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// Pins the time the authenticator reads, regardless of the machine clock.
        /// </summary>
        private class FixedClock : TimeProvider
        {
            private readonly DateTimeOffset _now;
            public FixedClock(DateTimeOffset now) { _now = now; }
            public override DateTimeOffset GetUtcNow() => _now;
        }
    }
}
