/*
 * Exposes a sheet's expandable sections by id over its SheetPresentationRecord. On the first
 * lookup of an id, it finds the first record that matches without regard to case, builds a
 * SheetSection by copying the record fields, and resolves the bound array to a uniform id through
 * the CacheContext. It then caches the result under the key. Items walks the records in order
 * through the same lookup, so repeated enumeration returns the cached objects.
 */
namespace Sollavo.Runtime.Presentation.Records
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class SheetSectionRecordAdaptor : IArrayItemAdaptor<string, ISheetSection>
    {
        private readonly CacheContext _context;

        private readonly SheetPresentationRecord _record;

        /// <summary>
        /// Keyed without regard to case, so lookups that differ only in case share one section.
        /// </summary>
        private readonly IDictionary<string, ISheetSection> _sections = new Dictionary<string, ISheetSection>(StringComparer.OrdinalIgnoreCase);

        private readonly SheetPresentation _sheetPresentation;

        public SheetSectionRecordAdaptor(SheetPresentation sheetPresentation, SheetPresentationRecord record, CacheContext context)
        {
            _sheetPresentation = sheetPresentation;
            _record = record;
            _context = context;
        }

        public int Count => _record.ExpandableSections.Length;

        public IEnumerable<ISheetSection> Items => _record.ExpandableSections.Select(es => GetItem(es.Id));

        public ISheetSection GetItem(string key)
        {
            return PrivateGetItem(key);
        }

        private ISheetSection PrivateGetItem(string key)
        {
            // A cache hit skips both the scan and the uniform id resolution.
            if (_sections.TryGetValue(key, out ISheetSection section))
                return section;

            for (var i = 0; i < _record.ExpandableSections.Length; i++)
            {
                if (_record.ExpandableSections[i].Id.Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    SheetSectionRecord sectionRecord = _record.ExpandableSections[i];
                    var s = new SheetSection(sectionRecord.Id)
                                {
                                    ActiveRecordName = sectionRecord.ActiveRecordName,
                                    BoundArray = _context.GetUniformId(sectionRecord.BoundArray),
                                    MaxVisibleRecords = sectionRecord.MaxVisibleRecords,
                                    MinVisibleRecords = sectionRecord.MinVisibleRecords,
                                    Orientation = sectionRecord.Orientation,
                                    SectionType = sectionRecord.SectionType,
                                    Start = sectionRecord.Start,
                                    Stride = sectionRecord.Stride
                                };
                    _sections.Add(key, s);
                    return s;
                }
            }

            // A missing id is not cached, so each later miss rescans the records.
            return null;
        }
    }
}
