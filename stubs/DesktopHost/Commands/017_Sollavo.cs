using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Sollavo.Core.Matrix;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values.Proxy.Packing;

namespace DesktopHost
{
    /// <summary>
    /// Jobs of the value core (Sollavo): values packed and read back as the desktop program
    /// stores them, and A1 cell and range text turned into matrix positions.
    /// </summary>
    public static class SollavoCommands
    {
        /// <summary>
        /// PackValue kind:text ...: one argument is one value, several make a list. Kinds: int,
        /// double, decimal, string, bool, date, guid, bytes (hex), empty, unset. Prints the packed
        /// bytes and the value read back from them.
        /// </summary>
        public static int PackValue(string[] args)
        {
            var values = args.Select(ToVariant).ToList();
            var variant = values.Count == 1 ? values[0] : Variant.Create(values);
            var stream = new MemoryStream();
            int written;
            using (var writer = new StreamBinaryWriter(stream))
                written = ValueProxy<CalcValue>.Accept(writer, variant.RawValue, new PackedWriterVisitor<CalcValue>());
            Console.WriteLine("value:  " + variant);
            Console.WriteLine("packed: " + written + " bytes " + BitConverter.ToString(stream.ToArray()));
            stream.Position = 0;
            using (var reader = new StreamBinaryReader(stream))
                Console.WriteLine("read:   " + reader.UnpackValue(UnusedType.UnusedValue, new VariantCreatorVisitor<CalcValue>()));
            return 0;
        }

        /// <summary>
        /// CellRef A1 | A1:C3: prints the matrix position or range the reference text names.
        /// </summary>
        public static int CellRef(string[] args)
        {
            MatrixRange range;
            bool row1Abs, col1Abs, row2Abs, col2Abs;
            if (!MatrixReferenceParser.StringToRef(args[0], out range, out row1Abs, out col1Abs, out row2Abs, out col2Abs, true))
            {
                Console.WriteLine("not a cell reference: " + args[0]);
                return 1;
            }
            Console.WriteLine("rows " + range.Row1 + "-" + range.Row2 + ", columns " + range.Column1 + "-" + range.Column2
                + ", " + range.NumberOfCells + " cells: " + string.Join(" ", range.Cells.Select(c => c.ToString(false, false))));
            return 0;
        }

        private static Variant ToVariant(string arg)
        {
            var i = arg.IndexOf(':');
            var kind = i < 0 ? arg : arg.Substring(0, i);
            var text = i < 0 ? "" : arg.Substring(i + 1);
            switch (kind)
            {
                case "int": return Variant.Create(int.Parse(text, CultureInfo.InvariantCulture));
                case "double": return Variant.Create(double.Parse(text, CultureInfo.InvariantCulture));
                case "decimal": return Variant.Create(decimal.Parse(text, CultureInfo.InvariantCulture));
                case "string": return Variant.Create(text);
                case "bool": return Variant.Create(bool.Parse(text));
                case "date": return Variant.Create(DateTime.Parse(text, CultureInfo.InvariantCulture));
                case "guid": return Variant.Create(Guid.Parse(text));
                case "bytes": return Variant.Create(Enumerable.Range(0, text.Length / 2).Select(b => Convert.ToByte(text.Substring(b * 2, 2), 16)).ToArray());
                case "empty": return Variant.EmptyValue;
                case "unset": return Variant.UnsetValue;
                default: throw new ArgumentException("unknown kind: " + kind);
            }
        }
    }
}
