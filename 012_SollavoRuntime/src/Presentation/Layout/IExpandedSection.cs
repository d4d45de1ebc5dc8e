using System;
using Sollavo.Core;

namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// A section of a sheet view expanded over its records, known by the section's id.
    /// </summary>
    public interface IExpandedSection : IIdentifiable<string>
    {
        ISheetSectionCursor Cursor { get; }

        /// <summary>
        /// Fires when the active record or the record count changed.
        /// </summary>
        IObservable<IExpandedSection> Updated { get; }

        void Sort();
    }
}
