/*
 * Shows the modal dialogs for the TOTP flow. One asks for a code and records the user's
 * remember-me choice. The other shows a QR image of the provisioning URL alongside the base32
 * secret and returns the pairing outcome.
 */
using System.Drawing;
using Eldetec.MultiFactorAuthentication.Totp.Enum;
using Eldetec.MultiFactorAuthentication.Totp.Interfaces;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;

namespace Sollavo.Mfa
{
    public class TotpUiProvider : ITotpUiProvider
    {
        private bool _rememberMe = false;

        public bool RememberMe
        {
            get { return _rememberMe; }
        }

        string ITotpUiProvider.PromptForTotpCode()
        {
            var form = new TotpCodeForm();
            form.ShowDialog();
            // Copied after the dialog closes, so RememberMe reflects the most recent prompt.
            _rememberMe = form.RememberMe;
            return form.Code;
        }

        PairResult ITotpUiProvider.PromptToPairAuthenticator(string totpUrl, string base32Secret)
        {
            var qr = GenerateQrCode(totpUrl);
            var form = new PairingForm(qr, base32Secret);
            form.ShowDialog();
            return form.Result;
        }

        private Image GenerateQrCode(string text)
        {
            // Renders a 175 by 175 pixel bitmap with no quiet-zone margin around the code.
            var writer = new BarcodeWriter<Bitmap>
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new EncodingOptions
                {
                    Height = 175,
                    Width = 175,
                    Margin = 0
                   
                },
                Renderer = new BitmapRenderer()
            };
            return writer.Write(text);
        }
    }
}
