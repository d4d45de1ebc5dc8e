/*
 * Writes a sheet as an XHTML 1.0 Strict file in which each solid rectangle and each text chunk
 * becomes an absolutely positioned div inside one relatively positioned container. BeginSheet must
 * run first, because it creates the document and the container that drawing methods append to.
 * EndSheet then writes the whole document to the file. Lines, brush fills, graphics and clip calls
 * add nothing, and text metrics come from a WpfTextMetricCalculator.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;
using Sollavo.Core.Layout;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Presentation.Layout.Text;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using System.Linq;

namespace Sollavo.Runtime.Presentation.Rendering.Standard
{
	public class HtmlStaticRenderTarget : IStaticRenderTarget
	{
		public HtmlStaticRenderTarget(FileInfo file, Dimension width, Dimension height, int xDpi, int yDpi)
		{
			_file = file;
			_targetCoordinates = LayoutTargetCoordinates.Create(width, height, xDpi, yDpi);
		}

		#region IStaticRenderTarget Members

		public ILayoutTargetCoordinates TargetCoordinates
		{
			get { return _targetCoordinates; }
		}

		/// <summary>
		/// Each call starts a fresh document, so anything drawn before a second BeginSheet is
		/// dropped.
		/// </summary>
		public void BeginSheet(IViewportMapping viewportMapping)
		{
			var docType = new XDocumentType("html", "-//W3C//DTD XHTML 1.0 Strict//EN", "http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd", null);
			_document = new XDocument(docType);

			_head = new XElement("head");

			_contents = new XElement("div", new XAttribute("style", "position:relative"));
			XElement body = new XElement("body", _contents);

			_document.Add(new XElement("html", _head, body));
		}

		public ITextMetricCalculator GetTextMetricsCalculator()
		{
			return _textMetrics;
		}

		public bool UseTextBaseline
		{
			get { return false; }
		}

		public void DrawLine(Color color, double width, Point start, Point end)
		{
		}

		/// <summary>
		/// For example, at 96 dpi a rectangle with Left 48 and Width 192 becomes left:36pt and
		/// width:144pt; the colour is written in its Html form.
		/// </summary>
		public void FillRectangle(Rect targetRect, RectDimension modelRect, Color color)
		{
			// Target rectangle values are in pixels at the target's dpi, written as points.
			string style = string.Format(CultureInfo.InvariantCulture, "position:absolute;top:{0}pt;left:{1}pt;width:{2}pt;height:{3}pt;background:{4}",
					targetRect.Top * 72 / _targetCoordinates.DpiY, targetRect.Left * 72 / _targetCoordinates.DpiX, targetRect.Width * 72 / _targetCoordinates.DpiX, targetRect.Height * 72 / _targetCoordinates.DpiY, color.Html);
			// The single space gives the div text content, so it is written with a closing tag
			// rather than as an empty element.
			_contents.Add(new XElement("div", new XAttribute("style", style), " "));
		}

		public void FillRectangle(Rect targetRect, RectDimension modelRect, Brush brush)
		{
		}

		public IEnumerable<ProcessedTextChunk> ProcessTextChunks(IEnumerable<LayedOutTextChunk> chunks)
		{
			return DefaultProcessedTextChunk.Process(chunks);
		}

		public void BeginTextBlock(RectInt targetClipRect, RectDimension modelClipRect)
		{
		}

		public void BeginTextLine()
		{
		}

		/// <summary>
		/// Only the top and left positions and the font are styled; the text is added as element
		/// content, so the XML writer escapes it.
		/// </summary>
		public void DrawTextChunk(ProcessedTextChunk chunk)
		{
			TextFormat format = chunk.TextChunk.Format;
			string text = chunk.TextChunk.Text;
			_contents.Add(new XElement("div",
						  new XAttribute("style", string.Format(CultureInfo.InvariantCulture, "position:absolute;top:{0}pt;left:{1}pt;{2}", chunk.ProcessedPrintPos.Y * 72 / _targetCoordinates.DpiY, chunk.ProcessedPrintPos.X * 72 / _targetCoordinates.DpiX, FontStyle(format))),
						  text ));
		}

		public void EndTextLine()
		{
		}

		public void EndTextBlock()
		{
		}

		public void DrawGraphic(LayedOutGraphic graphic)
		{
		}

		/// <summary>
		/// FileInfo.Create overwrites any existing file; the document is written indented, and
		/// disposing both writers flushes it.
		/// </summary>
		public void EndSheet()
		{
			using (StreamWriter writer = new StreamWriter(_file.Create()))
			using (XmlWriter xmlWriter = XmlWriter.Create(writer, new XmlWriterSettings { Indent = true }))
				_document.WriteTo(xmlWriter);
		}

		#endregion

		/// <summary>
		/// For example, Arial, italic, 10 points and bold give
		/// font-family:Arial;font-style:italic;font-size:10pt;font-weight:bold. The size is
		/// formatted with the invariant culture, so its decimal separator is always a dot.
		/// </summary>
		private static string FontStyle(TextFormat format)
		{
			var result = new StringBuilder();
			result.Append("font-family:");
			result.Append(format.Family);
			if (format.Italic)
				result.Append( ";font-style:italic");

			result.Append(";font-size:");
			result.AppendFormat(CultureInfo.InvariantCulture, "{0}", format.Size.Points);
			result.Append("pt");

			if (format.IsBold())
				result.Append(";font-weight:bold");

			return result.ToString();
		}

		private readonly FileInfo _file;
		private XElement _contents;
		private XDocument _document;
		private XElement _head;
		private ILayoutTargetCoordinates _targetCoordinates;
		private readonly ITextMetricCalculator _textMetrics = new WpfTextMetricCalculator();
	}
}
