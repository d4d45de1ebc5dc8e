using System;
using System.IO;
using FenteDor.LorviLin.Barcode2D;

namespace DesktopHost
{
    public static class Barcode2DCommands
    {
        /// <summary>Produce2DBarcode data.txt out.bmp [symbology compaction level terminator]: the form's barcode text from data.txt; defaults PDF417 Auto 5 false.</summary>
        public static int Produce2DBarcode(string[] args)
        {
            string symbology = args.Length > 2 ? args[2] : "PDF417";
            string compaction = args.Length > 3 ? args[3] : "Auto";
            int level = args.Length > 4 ? int.Parse(args[4]) : 5;
            bool terminator = args.Length > 5 && bool.Parse(args[5]);
            IBarcode2DInterface generator = new Barcode2DGenerator();
            byte[] image = generator.Produce2DBarcode(symbology, File.ReadAllText(args[0]), compaction, level, terminator);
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
