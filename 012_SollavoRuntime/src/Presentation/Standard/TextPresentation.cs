/*
 * A text graphic: formatted text inherited from FormattedText, plus a position rectangle and the
 * numeric id the sheet assigns on creation.
 */
using Sollavo.Core;
using Sollavo.Core.Layout;
using Sollavo.Core.UniformId;
using System.Diagnostics;

namespace Sollavo.Runtime.Presentation.Standard
{
    [DebuggerDisplay("Text: {Text}")]
    class TextPresentation : FormattedText, ITextGraphic
    {
        public TextPresentation(int id)
        {
            Id = id;
        }

        public RectDimension Position { get; set; }

        public GraphicType GraphicType { get { return GraphicType.Text; } }

        public ViewPosId SheetUniqueId
        {
            get
            {
                // Built anew from Id on every read, so it stays tied to the id given at
                // construction.
                return ViewPosId.CreateSpecial(3, Id, 1);
            }
        }

        public int Id { get; private set; }
    }
}
