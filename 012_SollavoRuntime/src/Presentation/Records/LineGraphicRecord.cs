using System.IO;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Records
{	
	/// <summary>
	/// A line graphic as a compact binary record; Read and Write must keep the same field order.
	/// </summary>
	public struct LineGraphicRecord : IRecordReader, IRecordWriter, ILineGraphic
	{
		#region Private data members

		private int _id;
		private PointDimension _from;
		private PointDimension _to;
		private Dimension _width;
		private Color _color;

		#endregion
		#region IRecordWriter Members

		/// <summary>
		/// Writes the entity information into the writer.
		/// </summary>
		/// <param name="writer">The writer to write the information to.</param>
		public void Write(BinaryWriter writer)
		{
			writer.Write7BitEncodedInt(_id);
			writer.Write(_from);
			writer.Write(_to);
			writer.Write(_width);
			writer.Write(_color.Argb);
		}

		#endregion
		#region ILineGraphic Members

		/// <summary>
		/// Line and image graphics both use special kind 3, so their ids must not collide.
		/// </summary>
		public ViewPosId SheetUniqueId => Sollavo.Core.Layout.ViewPosId.CreateSpecial(3, this.Id);

		public GraphicType GraphicType
		{
			get { return GraphicType.Line; }
		}

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public PointDimension From
		{
			get { return _from; }
			set { _from = value; }
		}

		public PointDimension To
		{
			get { return _to; }
			set { _to = value; }
		}

		public Dimension Width
		{
			get { return _width; }
			set { _width = value; }
		}

		public Color Color
		{
			get { return _color; }
			set { _color = value; }
		}

		#endregion
		#region IRecordReader Members

		/// <summary>
		/// Reads the entity information from the reader.
		/// </summary>
		/// <param name="reader">The reader to read the information from.</param>
		public void Read(BinaryReader reader)
		{
			_id = reader.Read7BitEncodedInt();
			_from = reader.ReadPointDimension();
			_to = reader.ReadPointDimension();
			_width = reader.ReadDimension();
			_color = Color.FromArgb(reader.ReadUInt32());
		}

		#endregion
	}

	/// <summary>
	/// An image graphic record holding its raw image bytes.
	/// </summary>
	public struct ImageGraphicRecord : IRecordReader, IRecordWriter, IImageGraphic
	{
		#region Private data members

		private int _id;
		private PointDimension _topleft;
		private Dimension _width;
		private Dimension _height;
		private byte[] _data;

		#endregion
		#region IRecordWriter Members

		/// <summary>
		/// Writes the entity information into the writer.
		/// </summary>
		/// <param name="writer">The writer to write the information to.</param>
		public void Write(BinaryWriter writer)
		{
			writer.Write7BitEncodedInt(_id);
			writer.Write(_topleft);
			writer.Write(_width);
			writer.Write(_height);
			// The array helper writes the bytes in a form ReadArray reads back; Source and Data
			// share this one array.
			RecordHelper.WriteArray(writer, _data);
		}

		#endregion
		#region IImageGraphic Members

		public ViewPosId SheetUniqueId => Sollavo.Core.Layout.ViewPosId.CreateSpecial(3, Id);

		public GraphicType GraphicType
		{
			get { return GraphicType.Image; }
		}

		public byte[] Source
		{
			get { return _data; }
			set { _data = value; }
		}

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public PointDimension TopLeft
		{
			get { return _topleft; }
			set { _topleft = value; }
		}

		public Dimension Width
		{
			get { return _width; }
			set { _width = value; }
		}

		public Dimension Height
		{
			get { return _height; }
			set { _height = value; }
		}
		public byte[] Data
		{
			get { return _data; }
			set { _data = value; }
		}

		#endregion
		#region IRecordReader Members

		/// <summary>
		/// Reads the entity information from the reader.
		/// </summary>
		/// <param name="reader">The reader to read the information from.</param>
		public void Read(BinaryReader reader)
		{
			// Order must match Write: id, top left, width, height, data.
			_id = reader.Read7BitEncodedInt();
			_topleft = reader.ReadPointDimension();
			_width = reader.ReadDimension();
			_height = reader.ReadDimension();
			_data = RecordHelper.ReadArray(reader);
		}

		#endregion

	}
}
