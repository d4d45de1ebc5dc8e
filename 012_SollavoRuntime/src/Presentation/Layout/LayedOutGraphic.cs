/*
 * Holds laid-out graphics for drawing: the base keeps the source graphic, and the image form adds
 * its placement, size and encoded bytes. The watermark form adds text, visibility, orientation,
 * sheet, bound item, range, format and opacity on top of a laid-out rectangle.
 */
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;


namespace Sollavo.Runtime.Presentation.Layout
{
   public abstract class LayedOutGraphic
   {
      protected LayedOutGraphic(IGraphic graphic)
      {
         Graphic = graphic;
      }

      public IGraphic Graphic { get; private set; }
   }

   public class LayedOutGraphicImage : LayedOutGraphic
   {
      public LayedOutGraphicImage(IGraphic graphic)
         : base(graphic)
      {
      }

      public Point TopLeft { get; set; }

      public double Width { get; set; }

      public double Height { get; set; }

      public byte[] Source { get; set; }

      /// <summary>
      /// Decodes Source through a new MemoryStream on each call; a null Source makes the
      /// MemoryStream constructor throw ArgumentNullException.
      /// </summary>
      public BitmapImage CreateBitmapImage()
      {
         var byteStream = new MemoryStream(Source);
         var bitmapImage = new BitmapImage();
         bitmapImage.BeginInit();
         bitmapImage.StreamSource = byteStream;
         bitmapImage.EndInit();
         return bitmapImage;
      }
   }

   public class LayedOutTextWatermark : LayedOutRectangle
   {
      public string Text { get; set; }

      public bool ShowOnDisplay { get; set; }

      public bool ShowOnPrint { get; set; }

      public double Orientation { get; set; }

      public bool AutoGrow { get; set; }
      public string SheetName { get; set; }

      public Core.UniformId.IUniformId BoundItem { get; set; }

      public Core.Matrix.MatrixRange DisplayRange { get; set; }

      public TextFormat Format { get; set; }

      public double Opacity { get; set; }
   }
}
