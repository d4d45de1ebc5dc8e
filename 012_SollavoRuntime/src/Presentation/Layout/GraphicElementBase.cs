using System;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// Base class for elements that form part of a <see cref="IGraphicFormElement" />.
    /// </summary>
    public abstract class GraphicElementBase : IGraphicElement
    {
        public int Id { get; set; }
        public int ZOrder { get; set; }

        /// <summary>
        /// Gets the clipping bounds for this element.
        /// </summary>
        public abstract RectInt BoundingRect { get; }

        /// <summary>
        /// Each subclass reports a fixed type so callers can tell which concrete element they hold.
        /// </summary>
        public abstract GraphicElementType ElementType { get; }

        /// <summary>
        /// Gets or sets the <see cref="SelectionState" /> of this element.
        /// </summary>
        public SelectionState SelectionState { get; set; }

        /// <summary>
        /// Gets a value indicating whether this element is part of the static content of the form, 
        /// or part of the repeating detail area.
        /// </summary>
        public bool IsStaticContent
        {
            // Any read throws, so callers that check for static content cannot be handed this base
            // class.
            get { throw new NotSupportedException(); }
        }
    }
}
