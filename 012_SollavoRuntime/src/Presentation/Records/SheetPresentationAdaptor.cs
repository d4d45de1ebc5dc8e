/*
 * Looks up sheet presentations by name over a form's sheet records, without regard to case. It
 * creates each SheetPresentation once and caches it by name. Items walks the records in order and
 * goes through the same lookup, so enumeration and GetItem hand back the same instances.
 */
namespace Sollavo.Runtime.Presentation.Records
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Sollavo.Core;

    internal class SheetPresentationAdaptor : ArrayItemAdaptorBase<string, ISheetPresentation>, IRecordItemCache<string, ISheetPresentation>
    {
        private readonly CacheContext _context;

        private readonly IFormPresentation _parent;

        private readonly FormPresentationRecord _record;

        /// <summary>
        /// The cache ignores case, so "Sheet1" and "SHEET1" share one entry.
        /// </summary>
        private readonly IDictionary<string, ISheetPresentation> _sheets = new Dictionary<string, ISheetPresentation>(StringComparer.OrdinalIgnoreCase);

        public SheetPresentationAdaptor(IFormPresentation parent, FormPresentationRecord record, CacheContext context)
        {
            _parent = parent;
            _record = record;
            _context = context;
        }

        /// <summary>
        /// Count comes from the records, not from the cache.
        /// </summary>
        public override int Count => _record.Sheets.Length;

        public override IEnumerable<ISheetPresentation> Items => _record.Sheets.Select(spr => GetItem(spr.Name));

        public override ISheetPresentation GetItem(string key)
        {
            return PrivateGetItem(key);
        }

        private ISheetPresentation PrivateGetItem(string key)
        {
            // A cache hit returns the earlier instance without scanning the records.
            if (_sheets.TryGetValue(key, out ISheetPresentation sheet))
                return sheet;

            for (var i = 0; i < _record.Sheets.Length; i++)
            {
                SheetPresentationRecord sheetRecord = _record.Sheets[i];
                // Matching ignores case, and the first matching record wins.
                if (sheetRecord.Name.Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    var s = new SheetPresentation(_parent, sheetRecord, _context);
                    _sheets.Add(key, s);
                    return s;
                }
            }

            // An unknown name is not cached, so every later miss scans the records again.
            return null;
        }
    }
}
