/*
 * A run of text that carries its own format and text coordinates. Each setter stores the value and
 * then raises a property-changed notification named after the property, so bound views refresh.
 */
using Sollavo.Runtime.Presentation;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.Elements
{
    public class TextChunkElement : RectangleElement
    {
        private TextFormat _format;
        private string _text;
        private double _textX;
        private double _textY;

        public TextChunkElement(SheetViewModel sheet) 
            : base(sheet)
        {
        }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                // This is raised on every assignment, even when the value is unchanged. The string
                // must match the property name exactly, or bindings won't update.
                OnPropertyChanged("Text");
            }
        }

        public double TextX
        {
            get { return _textX; }
            set
            {
                _textX = value;
                OnPropertyChanged("TextX");
            }
        }

        public double TextY
        {
            get { return _textY; }
            set
            {
                _textY = value;
                // TextX and TextY are separate fields from the element's Top and Left, and setting
                // them does not move the element.
                OnPropertyChanged("TextY");
            }
        }

        public TextFormat Format
        {
            get { return _format; }
            set
            {
                _format = value;
                OnPropertyChanged("Format");
            }
        }
    }
}
