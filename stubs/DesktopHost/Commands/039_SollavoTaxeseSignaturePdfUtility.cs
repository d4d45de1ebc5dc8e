using System;
using System.IO;
using Sollavo.Taxes.eSignature.PdfUtility;

namespace DesktopHost
{
    public static class SignaturePdfCommands
    {
        /// <summary>AddSignatureFields return.pdf signature-forms.xml out.pdf: finds each signature form's page and adds its signature fields.</summary>
        public static int AddSignatureFields(string[] args)
        {
            var utility = new PdfUtility();
            utility.AddSignatureFields(args[0], File.ReadAllText(args[1]), args[2]);
            foreach (var form in utility.SignatureForms)
            {
                Console.WriteLine("Form matching '" + string.Join("', '", form.MatchLines) + "' on page " + (form.PageIndex + 1));
                foreach (var signature in form.Signatures)
                    Console.WriteLine("  " + signature.SignatureName + " at line " + signature.Line + ", column " + signature.Column);
            }
            Console.WriteLine("Written: " + args[2]);
            return 0;
        }
    }
}
