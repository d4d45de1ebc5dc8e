/*
 * Exposes a sheet record's print areas through an id-keyed item provider. GetItem scans the
 * records and wraps the first id that matches without regard to case. Items wraps every record in
 * order. Neither one caches, so each call creates new SheetPrintArea objects over the same
 * records.
 */
namespace Sollavo.Runtime.Presentation.Records
{
    using System.Collections.Generic;
    using System.Linq;

    using Sollavo.Core;

    internal class SheetPrintAreaRecordAdaptor : ArrayItemAdaptorBase<string, ISheetPrintArea>
    {
        private readonly SheetPresentationRecord _record;

        private readonly ISheetPresentation _sheetPresentation;

        public SheetPrintAreaRecordAdaptor(ISheetPresentation sheetPresentation, SheetPresentationRecord record)
        {
            _sheetPresentation = sheetPresentation;
            _record = record;
        }

        public override int Count => _record.PrintAreas.Length;

        /// <summary>
        /// Enumeration is deferred, so each pass makes fresh wrappers.
        /// </summary>
        public override IEnumerable<ISheetPrintArea> Items => _record.PrintAreas.Select(pa => new SheetPrintArea(pa));

        public override ISheetPrintArea GetItem(string key)
        {
            SheetPrintAreaRecord[] prs = _record.PrintAreas;
            for (var i = 0; i < prs.Length; i++)
            {
                // The first record whose id matches wins. An unmatched key returns null.
                if (prs[i].Id.Equals(key, System.StringComparison.OrdinalIgnoreCase))
                    return new SheetPrintArea(prs[i]);
            }

            return null;
        }
    }
}
