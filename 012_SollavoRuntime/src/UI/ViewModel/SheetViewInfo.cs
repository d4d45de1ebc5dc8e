/*
 * Describes one sheet view a form offers: a fixed id and sort order, the sheet presentation it
 * shows, and flags that can be changed later. DisplayName is read from the presentation on every
 * access, so it follows changes to the presentation's name. Group is always "Default".
 */
using System;
using Sollavo.Core;
using Sollavo.Runtime.Presentation;

namespace Sollavo.Runtime.UI.ViewModel
{
    internal class SheetViewInfo : ISheetViewInfo, IIdentifiable<Guid>
    {
        private readonly ISheetPresentation _presentation;
        private readonly int _sortOrder;
        private Guid _id;
        private SheetViewInfoFlags _flags;

        public SheetViewInfo(Guid id, ISheetPresentation presentation, SheetViewInfoFlags initialFlags, int sortOrder)
        {
            _id = id;
            _presentation = presentation;
            _sortOrder = sortOrder;
            _flags = initialFlags;
        }

        public Guid Id
        {
            get { return _id; }
        }

        public string DisplayName
        {
            get { return _presentation.Name; }
        }

        /// <summary>
        /// The only mutable member; changes here are seen by everyone holding this info object.
        /// </summary>
        public SheetViewInfoFlags Flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        /// <summary>
        /// Used by the form view model to order its open sheet views.
        /// </summary>
        public int SortOrder
        {
            get { return _sortOrder; }
        }

        public string Group
        {
            get { return "Default"; }
        }

        public ISheetPresentation SheetPresentation
        {
            get { return _presentation; }
        }
    }
}
