/*
 * Holds an image graphic's position, size and raw source bytes. A new instance starts at the
 * origin, 10 by 10 in WPF units through Dimension.FromWpf, with no source. Its graphic type is
 * fixed as Image, and its sheet-unique id is rebuilt from its numeric id on each read.
 */
namespace Sollavo.Runtime.Presentation.Standard
{
    using Sollavo.Core;
    using Sollavo.Core.Layout;

    internal class ImagePresentation : IImageGraphic
    {
        private static readonly Dimension DefaultWidth = Dimension.FromWpf(10);
        private static readonly Dimension DefaultHeight = Dimension.FromWpf(10);
        private static readonly PointDimension DefaultTopLeft = new PointDimension(Dimension.FromWpf(0), Dimension.FromWpf(0));

        public ImagePresentation(int id)
        {
            TopLeft = DefaultTopLeft;
            Width = DefaultWidth;
            Height = DefaultHeight;
            Source = null;
            Id = id;
        }

        #region IImageGraphic Members

        public GraphicType GraphicType
        {
            get { return GraphicType.Image; }
        }

        #endregion

        #region IIdentifiable<int> Members

        public int Id { get; private set; }

        #endregion
        #region IHasSheetUniqueId Members

        public ViewPosId SheetUniqueId
        {
            // This is rebuilt on every get from the Image kind, Id and a trailing 0. Id is set
            // only in the constructor, so the arguments never change for a given instance.
            get { return ViewPosId.CreateSpecial(SheetSpecialKind.Image, Id, 0); }
        }

        #endregion

        #region IImageGraphic Members

        public PointDimension TopLeft { get; set; }

        public Dimension Width { get; set; }
        public Dimension Height { get; set; }

        /// <summary>
        /// This stays null until assigned, because the constructor loads no image data.
        /// </summary>
        public byte[] Source { get; set; }

        #endregion
    }
}
