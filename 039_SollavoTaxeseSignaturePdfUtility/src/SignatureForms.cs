/*
 * Root object deserialized from the XML, whose repeated SignatureForm elements fill the list;
 * FillSignatureNames names every signature of every form.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Sollavo.Taxes.eSignature.PdfUtility
{
    public class SignatureForms
    {
        [XmlElement("SignatureForm")]
        public List<SignatureForm> SignatureFormList = new List<SignatureForm>();

        public void FillSignatureNames()
        {
            SignatureFormList.ForEach(signatureForm => { signatureForm.FillSignatureNames(); });
        }
    }
}
