/*
 * Raised by PdfUtility when no signature form's match lines were found on any page of the PDF.
 */
using System;

namespace Sollavo.Taxes.eSignature.PdfUtility
{
    public class SignatureFormsNotFoundException : Exception
    {
        public SignatureFormsNotFoundException(string message, Exception exception)
            : base(message, exception)
        {
        }

        public SignatureFormsNotFoundException(string message) : base(message)
        {
        }
    }
}
