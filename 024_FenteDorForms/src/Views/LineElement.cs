using System;
using System.Xml.Serialization;
using System.Drawing;
using System.IO;

using FenteDor.Forms.Core;
using System.Xml;

namespace FenteDor.Forms.Views
{
	/// <summary>
	/// LineElement object.
	/// </summary>
	[Serializable]
	public class LineElement : ViewElement
	{
        /// <summary>
        ///  The x1 X co-ordinate of the first point to draw the line
        /// </summary>
        [XmlAttribute("x1")]
		public float X1;

        /// <summary>
        /// The y1 Y co-ordinate of the First point to draw the line
        /// </summary>
        [XmlAttribute("y1")]
		public float Y1;

        /// <summary>
        /// The x2 X co-ordinate of the second point to draw the line
        /// </summary>
        [XmlAttribute("x2")]
		public float X2;

        /// <summary>
        /// The y2 Y co-ordinate of the second point to draw the line
        /// </summary>
        [XmlAttribute("y2")]
		public float Y2;

        /// <summary>
        /// Width of the line element
        /// </summary>
        [XmlAttribute("w")]
		public float Width;

        /// <summary>
        /// parameterless constructor
        /// </summary>
        public LineElement()
        {
            // The default stroke width is 2 when the XML or the caller gives none; the other
            // constructors chain here to inherit it.
            this.Width = 2;
        }

        /// <summary>
        /// parameterized constructor
        /// </summary>
        /// <param name="id">Identifier.</param>
        /// <param name="x1">The X co-ordinate of the first point to draw the line</param>
        /// <param name="y1">The Y co-ordinate of the first point to draw the line</param>
        /// <param name="x2">The X co-ordinate of the second point to draw the line</param>
        /// <param name="y2">The Y co-ordinate of the second point to draw the line</param>
        public LineElement(int id, float x1, float y1, float x2, float y2)
            : this()
        {
            this.Id = id;
            this.X1 = x1;
            this.Y1 = y1;
            this.X2 = x2;
            this.Y2 = y2;
        }
        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="id">Identifier.</param>
        /// <param name="points">points of the line to draw</param>
        public LineElement(int id, PointF[] points)
            : this()
        {
            this.Id = id;
            // The array needs at least two points; only the first two are used, and extra points
            // are ignored.
            this.X1 = points[0].X;
            this.Y1 = points[0].Y;
            this.X2 = points[1].X;
            this.Y2 = points[1].Y;
        }

        /// <summary>
        /// Load method binary reader
        /// </summary>
        /// <param name="reader">reader to load the data</param>
        internal override void Load(BinaryReader reader)
        {
            base.Load(reader);
            // The binary order is X1, X2, Y1, Y2, Width, not point by point; it must match Save
            // exactly or the coordinates come back swapped.
            this.X1 = reader.ReadSingle();
            this.X2 = reader.ReadSingle();
            this.Y1 = reader.ReadSingle();
            this.Y2 = reader.ReadSingle();
            this.Width = reader.ReadSingle();
        }


        /// <summary>
        /// Save method of Binary Writer
        /// </summary>
        /// <param name="writer">writer to save the reader</param>
        internal override void Save(BinaryWriter writer)
        {
            base.Save(writer);
            // Same field order as Load; any change here has to be made in both.
            writer.Write(this.X1);
            writer.Write(this.X2);
            writer.Write(this.Y1);
            writer.Write(this.Y2);
            writer.Write(this.Width);
        }

		/// <summary>
		/// EndOne Property to return the one end of line element
		/// </summary>
		public PointF EndOne
		{
			get { return new PointF(this.X1, this.Y1); }
		}

		/// <summary>
		/// EndTwo Property to return the second end of line element
		/// </summary>
		public PointF EndTwo
		{
			get { return new PointF(this.X2, this.Y2); }
		}
	}
}
