/*
 * View-model element for one laid-out cell. It exposes the formatted text, clip rectangle and
 * brushes that a view binds to, and it writes entered text back to the bound cell as a runtime
 * value. BoundCellUpdated raises change notifications for the brush and value properties, and
 * CellUpdateForDisplay recomputes the clip rectangle and brushes from the cell format.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Presentation.Layout.Text;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Presentation;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.Elements
{
	[System.Diagnostics.DebuggerDisplay("CellElement(ID:{Cell.UniformId}, Value:{DisplayValue})")]
	public class CellElement : CellElementBase
	{
		public CellElement(SheetViewModel sheet, ILayedOutCell layedOutCell)
			: base(sheet, layedOutCell)
		{
		}

		private Brush _background;
		private Brush _foreground;

		#region Properties

		public virtual Brush Background
		{
			get
			{
				return _background;
			}
			set
			{
				_background = value;
				OnPropertyChanged("Background");
			}
		}

		public virtual Brush Foreground
		{
			get
			{
				return _foreground;
			}
			set
			{
				_foreground = value;
				OnPropertyChanged("Foreground");
			}
		}

		public Rect TextClipRect
		{
			get;
			set;
		}

		public ILayedOutText LayedOutText
		{
			get
			{
				return LayedOutCell;
			}
		}

		public virtual string DisplayValue
		{
			get
			{
				// A cell without formatted text shows an empty string, not null.
				if (LayedOutCell.FormattedText == null)
				{
					return string.Empty;
				}
				else
				{
					return this.LayedOutCell.FormattedText.Text;
				}
			}
		}

		public virtual IEnumerable<FormatAction> FormattingActions
		{
			get
			{
				// Unlike DisplayValue, this returns null when there is no formatted text.
				if (LayedOutCell.FormattedText == null)
					return null;

				return this.LayedOutCell.FormattedText.FormattingActions;
			}
		}

		public virtual string Value
		{
			get
			{
				if (BoundElement.Value.IsEmpty)
				{
					return null;
				}
				else
				{
					// A non-empty value is turned into a plain object by the simple converter and
					// shown through that object's ToString.
					return BoundElement.Value.Accept( UnusedType.UnusedValue, RuntimeValueConverters.SimpleObjectConverter ).ToString();
				}
			}
			set
			{
				BoundElement.Value = RuntimeValue.Create( value );
				OnPropertyChanged( "Value" );
			}
		}
		#endregion

		#region overrides

		public override void BoundCellUpdated()
		{
			base.BoundCellUpdated();

			OnPropertyChanged("Background");
			OnPropertyChanged("Foreground");
			OnPropertyChanged("Value");
			OnPropertyChanged("DisplayValue");
		}

		protected override void CellUpdateForDisplay()
		{
			TextClipRect = LayedOutCell.TextRect.ToRect();
			// When the layout gives no text rectangle but there is text to draw, the clip falls
			// back to the cell's whole screen area, so the text is not clipped away.
			if (LayedOutCell.TextRect.IsEmpty && LayedOutCell.FormattedText != null)
			{
				TextClipRect = LayedOutCell.ScreenLocation.ToRect();
			}

			var pfcolor = CellFormat.PatternForegroundColor;
			var pbcolor = CellFormat.PatternBackgroundColor;
			// Equal pattern colours mean a solid fill: only Background is set, and Foreground
			// keeps whatever it held before.
			if (pfcolor == pbcolor)
			{
				Background = CellBackgroundProvider.GetBrush(pbcolor.ToWindowsMediaColor());
			}
			else
			{
				Foreground = CellBackgroundProvider.GetBrush(pfcolor.ToWindowsMediaColor());
				var backBrush = CellBackgroundProvider.GetBrush(pbcolor.ToWindowsMediaColor());
				// Reads the field that the Foreground setter has just assigned, so the pattern is
				// built with the new foreground brush.
				Background = CellBackgroundProvider.GetCellBackgroundBrush(CellFormat, backBrush, _foreground);
			}
		}

		#endregion
	}
}
