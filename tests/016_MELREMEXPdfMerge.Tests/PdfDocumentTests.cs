/*
 * Tests PdfDocument for merging, writing, reading back and extracting text. A document opened for
 * writing takes an output stream and is filled by AppendPDF or AddPage, then saved with Save. A
 * document opened for reading takes null for the output plus an input stream. Sample files come
 * from the test binary folder, and small PDFs are built inline with their /Length taken from the
 * content. Each test gets a unique temp folder that Dispose deletes with its contents.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using MELREMEX.PdfMerge;
using Xunit;

namespace MELREMEXPdfMerge.Tests
{
    public class PdfDocumentTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "pdfmerge-" + Guid.NewGuid().ToString("N"));
        static readonly string Examples = AppDomain.CurrentDomain.BaseDirectory;

        public PdfDocumentTests() { Directory.CreateDirectory(folder); }
        public void Dispose() { Directory.Delete(folder, true); }

        /// <summary>
        /// The count check fits only the two sample files together: the federal file's two pages
        /// plus the state file's one.
        /// </summary>
        string Merge(params string[] files)
        {
            string output = Path.Combine(folder, "merged.pdf");
            using (var stream = File.Create(output))
            {
                var document = new PdfDocument(stream);
                foreach (var file in files)
                    document.AppendPDF(Path.Combine(Examples, file));
                Assert.Equal(3, document.PageCount);
                document.Save();
                // The document is disposed inside the using block, while the file stream it writes
                // to is still open.
                document.Dispose();
            }
            return output;
        }

        /// <summary>
        /// Code page 28591 is ISO-8859-1, which maps each byte to exactly one char, so string
        /// indexes equal byte offsets and re-encoding gives back the same bytes.
        /// </summary>
        static string Latin1(byte[] data) { return Encoding.GetEncoding(28591).GetString(data); }

        [Fact]
        public void AppendPDF_merges_the_pages_of_each_file_in_order_into_a_document_that_reads_back()
        {
            string merged = Merge("federal-return.pdf", "state-return.pdf");

            string text = Latin1(File.ReadAllBytes(merged));
            Assert.StartsWith("%PDF-1.6", text);
            Assert.True(text.IndexOf("(Form 1040 page 1)") < text.IndexOf("(Form 1040 page 2)"));
            using (var input = File.OpenRead(merged))
            {
                var document = new PdfDocument(null, input);
                Assert.Equal(3, document.PageCount);
                // The federal file's MediaBox sits on its Pages node: each copied page takes it.
                PdfRectangle box = document.RetrievePage(0).MediaBox;
                // 612 by 792 points is 8.5 by 11 inches at 72 points per inch, which is US Letter.
                Assert.Equal(612, box.Width);
                Assert.Equal(792, box.Height);
                document.Dispose();
            }
        }

        [Fact]
        public void Compressed_streams_are_copied_as_they_are_and_shared_objects_once_per_file()
        {
            string text = Latin1(File.ReadAllBytes(Merge("federal-return.pdf", "state-return.pdf")));

            // One font object per source file, although the federal file's two pages share theirs.
            Assert.Equal(2, text.Split(new[] { "/BaseFont /Helvetica" }, StringSplitOptions.None).Length - 1);
            int data = text.IndexOf("/Filter /FlateDecode");
            Assert.True(data > 0);
            // After the "stream" keyword and its newline, two more bytes are skipped, which is the
            // zlib header; DeflateStream reads only the raw deflate data.
            data = text.IndexOf("stream\n", data) + "stream\n".Length + 2;
            using (var inflate = new DeflateStream(new MemoryStream(Encoding.GetEncoding(28591).GetBytes(text.Substring(data))), CompressionMode.Decompress))
            using (var reader = new StreamReader(inflate))
                Assert.Contains("(Form 540 page 1)", reader.ReadToEnd());
        }

        [Fact]
        public void A_new_page_is_a_letter_page_and_a_damaged_file_is_refused_with_its_offset()
        {
            var output = new MemoryStream();
            var document = new PdfDocument(output);
            document.AddPage();
            document.Save();
            var reread = new PdfDocument(null, new MemoryStream(output.ToArray()));
            Assert.Equal(1, reread.PageCount);
            Assert.Equal(792, reread.RetrievePage(0).MediaBox.Height);

            // The body has an object but no xref table or trailer, so parsing cannot complete.
            var damaged = new MemoryStream(Encoding.ASCII.GetBytes("%PDF-1.4\n1 0 obj\n<< /Type >>\nendobj\n"));
            // Assert.Throws checks the exact type, so the reader must throw a plain Exception and
            // not a subclass.
            var error = Assert.Throws<Exception>(() => new PdfDocument(null, damaged));
            Assert.Contains("PDF Offset:", error.Message);
        }

        [Fact]
        public void ExtractText_gives_each_shown_text_in_content_order()
        {
            // Holds escaped parentheses, a TJ array whose -250 kerning joins "Part" and " II", the
            // octal escape \040 for a space, and the ' operator, which moves to the next line
            // before showing "Next".
            const string content = "BT /F1 12 Tf 14 TL 72 700 Td (Form 8879 \\(2025\\)) Tj [(Part) -250 ( II)] TJ 0 -20 Td (Line\\0402) Tj (Next) ' ET";
            string pdf = "%PDF-1.4\n1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n2 0 obj\n<< /Type /Pages /Kids [3 0 R] /Count 1 >>\nendobj\n"
                + "3 0 obj\n<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R >>\nendobj\n"
                + "4 0 obj\n<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream\nendobj\ntrailer\n<< /Root 1 0 R >>\n%%EOF\n";
            var document = new PdfDocument(null, new MemoryStream(Encoding.ASCII.GetBytes(pdf)));

            var words = document.RetrievePage(0).ExtractText(144, 144);

            Assert.Equal(new[] { "Form 8879 (2025)", "Part II", "Line 2", "Next" }, words.ConvertAll(w => w.Text));
        }

        [Fact]
        public void A_document_read_without_an_output_cannot_flush()
        {
            var document = new PdfDocument(null, File.OpenRead(Path.Combine(Examples, "state-return.pdf")));
            // Flushing needs an output stream, and this document was opened with null.
            Assert.Throws<Exception>(() => document.FlushAndReleaseFlushedObjects());
        }

        [Fact]
        public void A_string_with_an_inner_pair_of_parentheses_and_a_stream_ending_across_a_read_block_are_read()
        {
            // Padding to 20464 characters plus a newline makes the stream 20465 bytes long, so
            // "endstream" lands past a read block boundary; the counted newline means no separator
            // is added before it.
            string content = "BT /F1 12 Tf 72 700 Td (Schedule B) Tj ET".PadRight(20464) + "\n";
            // PDF literal strings may contain balanced parentheses without escaping, as the
            // Producer value here does.
            string pdf = "%PDF-1.5\n1 0 obj\n<< /Producer (cairo 1.16.0 (https://cairographics.org)) >>\nendobj\n"
                + "2 0 obj\n<< /Type /Catalog /Pages 3 0 R >>\nendobj\n3 0 obj\n<< /Type /Pages /Kids [4 0 R] /Count 1 >>\nendobj\n"
                + "4 0 obj\n<< /Type /Page /Parent 3 0 R /MediaBox [0 0 612 792] /Contents 5 0 R >>\nendobj\n"
                + "5 0 obj\n<< /Length " + content.Length + " >>\nstream\n" + content + "endstream\nendobj\ntrailer\n<< /Root 2 0 R /Info 1 0 R >>\n%%EOF\n";
            var document = new PdfDocument(null, new MemoryStream(Encoding.ASCII.GetBytes(pdf)));

            Assert.Equal(1, document.PageCount);
            Assert.Equal(new[] { "Schedule B" }, document.RetrievePage(0).ExtractText(144, 144).ConvertAll(w => w.Text));
        }

        [Fact]
        public void AppendPDF_copies_a_blank_page_without_contents_and_a_name_that_holds_a_space()
        {
            string source = Path.Combine(folder, "source.pdf");
            // MediaBox and Resources are set only on the Pages node, so both pages inherit them.
            // Page 4 has no Contents. In the font name, #20 is the PDF hex escape for a space.
            File.WriteAllText(source, "%PDF-1.4\n1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n"
                + "2 0 obj\n<< /Type /Pages /Kids [3 0 R 4 0 R] /Count 2 /MediaBox [0 0 612 792] /Resources << /Font << /F1 5 0 R >> >> >>\nendobj\n"
                + "3 0 obj\n<< /Type /Page /Parent 2 0 R /Contents 6 0 R >>\nendobj\n4 0 obj\n<< /Type /Page /Parent 2 0 R >>\nendobj\n"
                + "5 0 obj\n<< /Type /Font /Subtype /TrueType /BaseFont /Arial#20Bold >>\nendobj\n"
                + "6 0 obj\n<< /Length 37 >>\nstream\nBT /F1 12 Tf 72 700 Td (Total) Tj ET\nendstream\nendobj\ntrailer\n<< /Root 1 0 R >>\n%%EOF\n");
            string output = Path.Combine(folder, "merged.pdf");
            using (var stream = File.Create(output))
            {
                var document = new PdfDocument(stream);
                document.AppendPDF(source);
                document.Save();
                document.Dispose();
            }

            // The escaped name must be written back in its #20 form.
            Assert.Contains("/BaseFont /Arial#20Bold", Latin1(File.ReadAllBytes(output)));
            using (var input = File.OpenRead(output))
            {
                var document = new PdfDocument(null, input);
                Assert.Equal(2, document.PageCount);
                document.Dispose();
            }
        }

        [Fact]
        public void ExtractText_keeps_a_balanced_inner_pair_of_parentheses_in_the_shown_text()
        {
            // The text sits inside a BDC/EMC marked-content block whose property list is an inline
            // dictionary. Both the Tj string and the TJ string hold balanced inner parentheses.
            const string content = "/P <</MCID 0>> BDC BT /F1 12 Tf 72 700 Td (Schedule (B) line 1) Tj [(Part) -250 ( (II))] TJ ET EMC";
            string pdf = "%PDF-1.4\n1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n2 0 obj\n<< /Type /Pages /Kids [3 0 R] /Count 1 >>\nendobj\n"
                + "3 0 obj\n<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R >>\nendobj\n"
                + "4 0 obj\n<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream\nendobj\ntrailer\n<< /Root 1 0 R >>\n%%EOF\n";
            var document = new PdfDocument(null, new MemoryStream(Encoding.ASCII.GetBytes(pdf)));

            var words = document.RetrievePage(0).ExtractText(144, 144);

            Assert.Equal(new[] { "Schedule (B) line 1", "Part (II)" }, words.ConvertAll(w => w.Text));
        }
    }
}
