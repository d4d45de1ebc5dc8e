/*
 * A sheet element that describes a straight line from (X1, Y1) to (X2, Y2) with a stroke brush and
 * thickness. Each setter stores its value and raises a change notification under the public
 * property name, so a bound line shape redraws.
 */
namespace Sollavo.Runtime.UI.ViewModel.Sheet.Elements
{
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Media;
	using Sollavo.Core;
	using Sollavo.Runtime.Calculation.Values;
	using Sollavo.Runtime.Presentation;
	using Sollavo.Runtime.UI.ViewModel.Sheet;

	public class LineGraphicElement : SheetViewModelElement
	{
		public LineGraphicElement(SheetViewModel sheet)
			: base(sheet)
		{
			// The element is pinned at the origin, so the end points alone place the line.
			Top = 0;
			Left = 0;
		}

		private double _x1;
		private double _y1;
		private double _x2;
		private double _y2;

		public double X1
		{
			get
			{
				return _x1;
			}
			set
			{
				_x1 = value;
				OnPropertyChanged("X1");
			}
		}

		public double Y1
		{
			get
			{
				return _y1;
			}
			set
			{
				_y1 = value;
				OnPropertyChanged("Y1");
			}
		}

		public double X2
		{
			get
			{
				return _x2;
			}
			set
			{
				_x2 = value;
				OnPropertyChanged("X2");
			}
		}

		public double Y2
		{
			get
			{
				return _y2;
			}
			set
			{
				_y2 = value;
				OnPropertyChanged("Y2");
			}
		}

		private double _strokeThickness;
		public double StrokeThickness
		{
			get
			{
				return _strokeThickness;
			}
			set
			{
				_strokeThickness = value;
				OnPropertyChanged("StrokeThickness");
			}
		}

		private Brush _brush;
		public Brush Stroke
		{
			get
			{
				return _brush;
			}
			set
			{
				_brush = value;
				// Notifies under Stroke, the bound property name, not under the name of the
				// backing field.
				OnPropertyChanged("Stroke");
			}
		}
	}
}
