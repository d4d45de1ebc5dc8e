/*
 * Bindable data for one header: position, size, text and index. Each setter raises a notification
 * only when the value actually changes, so repeated assignments of the same value stay silent.
 */
using System;
using Sollavo.Core.Model;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Sollavo.Core.Metadata;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
	public class HeaderViewModel : ViewModelBase
	{
		private double _width;
		private double _height;
		private string _text;
		private double _left;
		private double _top;
		private int _index;


		public double Left
		{
			get { return _left; }
			set 
			{
				if (_left != value)
				{
					_left = value; 
					OnPropertyChanged("Left");
				}
			}
		}

		public double Top
		{
			get { return _top; }
			set 
			{
				if (_top != value)
				{
					_top = value; 
					OnPropertyChanged("Top");
				}
			}
		}

		public double Width
		{
			get { return _width; }
			set 
			{
				if (_width != value)
				{
					_width = value; 
					OnPropertyChanged("Width");
					// IsVisible depends on both Width and Height, so each of those setters also
					// notifies for it.
					OnPropertyChanged("IsVisible");
				}
			}
		}

		public double Height
		{
			get { return _height; }
			set
			{
				if (_height != value)
				{
					_height = value;
					OnPropertyChanged("Height");
					OnPropertyChanged("IsVisible");
				}
			}
		}

		public string Text 
		{
			get { return _text; }
			set
			{
				if (_text != value)
				{
					_text = value;
					OnPropertyChanged("Text");
				}
			}
		}

		public int Index 
		{
			get { return _index; }
			set
			{
				if (_index != value)
				{
					_index = value;
					OnPropertyChanged("Index");
				}
			}
		}

		public bool IsVisible
		{
			get
			{
				// A zero or negative size in either direction hides the header; for example, width
				// 40 with height 0 is not visible.
				return _width > 0 && _height > 0;
			}
		}
	}
}
