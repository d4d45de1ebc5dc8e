/*
 * Runs PdfUtility.AddSignatureFields on return.pdf with XML describing signature forms. The tests
 * check which page each form is matched to, the signature fields written into the output and when
 * failures happen relative to writing it. Fixture files are read from the test output directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using MELREMEX.PdfMerge;
using Sollavo.Taxes.eSignature.PdfUtility;
using Xunit;

namespace SollavoTaxeseSignaturePdfUtility.Tests
{
    public class PdfUtilityTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test writes into a folder of its own,
        /// created in the constructor and deleted recursively in Dispose.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "esign-" + Guid.NewGuid().ToString("N"));
        static readonly string ReturnPdf = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "return.pdf");
        static readonly string FormsXml = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "signature-forms.xml"));

        public PdfUtilityTests() { Directory.CreateDirectory(folder); }
        public void Dispose() { Directory.Delete(folder, true); }

        /// <summary>
        /// Builds forms XML with one form per argument. The argument's '|'-separated parts become
        /// its match lines, and the first part without spaces becomes the form name, so "Form
        /// 1040|Part II" gives FormName Form1040. Every form gets one Taxpayer signature.
        /// </summary>
        static string Forms(params string[] matchLineSets)
        {
            return "<SignatureForms>" + string.Concat(matchLineSets.Select(lines =>
                "<SignatureForm><MatchLines>" + string.Concat(lines.Split('|').Select(l => "<MatchLine>" + l + "</MatchLine>")) + "</MatchLines>" +
                "<Signatures><Signature><SignatureType>Taxpayer</SignatureType><Line>1</Line><Column>1</Column><FormName>" + lines.Split('|')[0].Replace(" ", "") + "</FormName><FormCopy>1</FormCopy><EntryName>Sig</EntryName></Signature></Signatures></SignatureForm>"))
                + "</SignatureForms>";
        }

        [Fact]
        public void AddSignatureFields_finds_the_form_page_and_adds_a_signature_field_for_each_signer()
        {
            // The out subfolder does not exist yet, and the output is still expected there.
            string output = Path.Combine(folder, "out", "return-signing.pdf");
            var utility = new PdfUtility();

            utility.AddSignatureFields(ReturnPdf, FormsXml, output);

            SignatureForm form = utility.SignatureForms.Single();
            Assert.Equal(1, form.PageIndex);
            Assert.Same(form, utility.SignatureFormAt(0));
            Assert.Equal(new[] { "Signature_F8879_1_TPSignature_Taxpayer", "Signature_F8879_1_SPSignature_Spouse" }, form.Signatures.Select(s => s.SignatureName));
            // Code page 28591 maps every byte to one character, so PDF tokens can be searched as
            // plain text.
            string pdf = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(output));
            Assert.Contains("/AcroForm", pdf);
            // Splitting yields one more piece than there are occurrences: two fields give three
            // pieces.
            Assert.Equal(2, pdf.Split(new[] { "/FT /Sig" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("/T (Signature_F8879_1_TPSignature_Taxpayer)\n/Rect [ 226.638 720 376.722 732]", pdf);
            using (var input = File.OpenRead(output))
                Assert.Equal(3, new PdfDocument(null, input).PageCount);
        }

        [Fact]
        public void A_form_matches_the_first_page_with_as_many_matching_words_as_lines_and_each_page_takes_one_form()
        {
            var utility = new PdfUtility();

            utility.AddSignatureFields(ReturnPdf, Forms("Form 1040|Part II", "Form|Total income", "Form 8453", "Form 84"), Path.Combine(folder, "a.pdf"));

            var found = utility.SignatureForms.ToDictionary(f => f.MatchLines[0], f => f.PageIndex);
            // Matching words are counted, not lines: "Part II" and "Part III" on page 2 make two.
            Assert.Equal(1, found["Form 1040"]);
            // Page 0 is the first page where both "Form" and "Total income" match.
            Assert.Equal(0, found["Form"]);
            Assert.Equal(2, found["Form 8453"]);            // "Form 84" also matches page 3 but comes later
            // A form that finds no free page is left out of SignatureForms.
            Assert.False(found.ContainsKey("Form 84"));
        }

        [Fact]
        public void No_form_found_throws_after_the_output_is_written_and_a_DTD_is_refused_before()
        {
            string output = Path.Combine(folder, "none.pdf");
            // No page matches Schedule C, yet the output file must exist after the exception.
            Assert.Throws<SignatureFormsNotFoundException>(() => new PdfUtility().AddSignatureFields(ReturnPdf, Forms("Schedule C"), output));
            Assert.True(File.Exists(output));

            string refused = Path.Combine(folder, "dtd.pdf");
            // A DOCTYPE in the forms XML fails before any output is written.
            Assert.Throws<InvalidOperationException>(() => new PdfUtility().AddSignatureFields(ReturnPdf, "<!DOCTYPE SignatureForms []>" + Forms("Form 8879"), refused));
            Assert.False(File.Exists(refused));
            // A fresh utility holds no forms, so index 0 is out of range.
            Assert.Throws<ArgumentOutOfRangeException>(() => new PdfUtility().SignatureFormAt(0));
        }
    }
}
