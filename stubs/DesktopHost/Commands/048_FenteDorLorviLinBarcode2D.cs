using System;
using System.IO;
using FenteDor.LorviLin.Barcode2D;

namespace DesktopHost
{
    public static class Barcode2DCommands
    {
        /// <summary>Produce2DBarcode data.txt out.bmp: the form's barcode text from data.txt, as PDF417, compaction Auto, level 5, no terminator.</summary>
        public static int Produce2DBarcode(string[] args)
        {
            IBarcode2DInterface generator = new Barcode2DGenerator();
            byte[] image = generator.Produce2DBarcode("PDF417", File.ReadAllText(args[0]), "Auto", 5, false);
            if (image == null)
            {
                Console.WriteLine("No image");
                return 1;
            }
            File.WriteAllBytes(args[1], image);
            Console.WriteLine("Image: " + image.Length + " bytes, " + (char)image[0] + (char)image[1] + " -> " + args[1]);
            return 0;
        }
    }
}
