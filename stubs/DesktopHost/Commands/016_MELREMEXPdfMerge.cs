using System;
using System.IO;
using MELREMEX.PdfMerge;

namespace DesktopHost
{
    public static class PdfMergeCommands
    {
        /// <summary>MergePdf out.pdf in1.pdf [in2.pdf ...]: appends the pages of each file, in order, into one new PDF.</summary>
        public static int MergePdf(string[] args)
        {
            using (var output = File.Create(args[0]))
            {
                var document = new PdfDocument(output);
                for (int i = 1; i < args.Length; i++)
                {
                    document.AppendPDF(args[i]);
                    Console.WriteLine("Appended " + args[i] + ": " + document.PageCount + " pages");
                }
                document.Save();
                document.Dispose();
            }
            using (var input = File.OpenRead(args[0]))
            {
                var merged = new PdfDocument(null, input);
                Console.WriteLine(args[0] + ": " + merged.PageCount + " pages, " + new FileInfo(args[0]).Length + " bytes");
                merged.Dispose();
            }
            return 0;
        }
    }
}
