using System;
using Sollavo.Core;
using Sollavo.Runtime.Presentation.Layout;

namespace Sollavo.Runtime.UI.ViewModel
{
    /// <summary>
    /// Defines an interface that can expose information about a sheet view description.
    /// </summary>
    /// <remarks>You can bind to objects implementing this interface.</remarks>
    public interface ISheetViewInfo : IIdentifiable<Guid>
    {
        /// <summary>
        /// Gets a user-friendly display name for the sheet view.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Gets a value indicating the attributes of the sheet view.
        /// </summary>
        SheetViewInfoFlags Flags { get; }

        /// <summary>
        /// Gets a value specifying an ordering to use when sorting the collection.
        /// </summary>
        int SortOrder { get; }

        /// <summary>
        /// Gets a value specifying w"grouping" hint for the sheet view.
        /// </summary>
        string Group { get; }
    }
}
