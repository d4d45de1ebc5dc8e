/*
 * Carries a measured text size as height, width and descent, and Zero holds all three at zero.
 */
using Sollavo.Core.Layout;


namespace Sollavo.Runtime.Presentation.Layout.Text
{
   public struct TextDimension
   {
      public static readonly TextDimension Zero = new TextDimension(Dimension.Zero, Dimension.Zero, Dimension.Zero);
      private readonly Dimension _descent;
      private readonly Dimension _height;
      private readonly Dimension _width;

      /// <summary>
      /// Takes height first, then width, then descent; Create uses the same order, which differs
      /// from the order of the properties.
      /// </summary>
      public TextDimension(Dimension height, Dimension width, Dimension descent)
      {
         _height = height;
         _width = width;
         _descent = descent;
      }

      public Dimension Width
      {
         get { return _width; }
      }

      public Dimension Height
      {
         get { return _height; }
      }


      public Dimension Descent
      {
         get { return _descent; }
      }

      public static TextDimension Create(Dimension height, Dimension width, Dimension descent)
      {
         return new TextDimension(height, width, descent);
      }
   }
}
