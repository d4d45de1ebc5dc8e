using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Sollavo.Core.Layout;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Presentation.Rendering;
using Sollavo.Runtime.Presentation.Rendering.Standard;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.UI.ViewModel.Sheet;

namespace DesktopHost
{
    public static partial class SollavoRuntimeFormsCommands
    {
        /// <summary>
        /// RenderSheet masters form sheet out.png|out.html [store id]: lays out the sheet of the
        /// form master's presentation (masters: a folder of master folders, MastersBuild's
        /// dir/folder) with SheetLayout, its cells' values from the stored formset given (opened as
        /// FormsetOpen opens it, through ActiveModelCalcModelAdaptor over the form's active sheet),
        /// else empty (EmptySheetCalcModelAdaptor), and renders the whole page with
        /// StaticSheetRenderer: to a PNG through the GDI+ target at 96 dpi, or to HTML.
        /// </summary>
        public static int RenderSheet(string[] args)
        {
            if (args.Length < 6)
                return Render(args, new EmptySheetCalcModelAdaptor());
            int result = 1;
            int loaded = LoadStored(new[] { args[4], args[5], args[0] }, (active, engine) =>
            {
                var form = active.Forms.Items.FirstOrDefault(f => string.Equals(f.Id.Name, args[1], StringComparison.OrdinalIgnoreCase));
                var sheet = form?.Sheets.GetItem(args[2]);
                if (sheet == null)
                    Console.Error.WriteLine("no sheet {0} of a form {1} in the formset", args[2], args[1]);
                else
                    result = Render(args, new ActiveModelCalcModelAdaptor(sheet));
            });
            return loaded != 0 ? loaded : result;
        }

        private static int Render(string[] args, ICalcModelAdaptor values)
        {
            using (var masters = FormMasterRepositoryFactory.CreateWithDirectoryMasters(new DirectoryInfo(args[0]), new LightFunctionLibrary<CalcValue>(), null))
            {
                var master = masters.Masters.Items.FirstOrDefault(m => string.Equals(m.Id.Name, args[1], StringComparison.OrdinalIgnoreCase));
                var sheet = master?.LoadFormPresentation().GetSheet(args[2], false);
                if (sheet == null)
                {
                    Console.Error.WriteLine("no sheet {0} of a master {1}", args[2], args[1]);
                    return 1;
                }
                // The whole page, at 96 dpi.
                var mapping = ViewportMapping.Create(sheet.Width, sheet.Height, 96, 96);
                IStaticSheetRenderer renderer = StaticSheetRenderer.Default;
                if (args[3].EndsWith(".html", StringComparison.OrdinalIgnoreCase))
                    renderer.Render(new HtmlStaticRenderTarget(new FileInfo(args[3]), sheet.Width, sheet.Height, 96, 96), mapping, sheet, values, new DefaultValueFormattingServices());
                else
                    using (var image = new Bitmap(mapping.DeviceViewport.Width, mapping.DeviceViewport.Height))
                    {
                        image.SetResolution(96, 96);
                        using (var graphics = Graphics.FromImage(image))
                            graphics.Clear(System.Drawing.Color.White);
                        renderer.Render(new ImageStaticRenderTarget(image), mapping, sheet, values, new DefaultValueFormattingServices());
                        image.Save(args[3], ImageFormat.Png);
                    }
                Console.WriteLine("rendered {0} {1} ({2} x {3} pixels at 96 dpi): {4}, {5} bytes", master.Id, sheet.Name,
                    mapping.DeviceViewport.Width, mapping.DeviceViewport.Height, args[3], new FileInfo(args[3]).Length);
                return 0;
            }
        }
    }
}
