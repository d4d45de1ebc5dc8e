/*
 * Exposes a deserialized form presentation record as a read-only IFormPresentation. The
 * constructor builds one CacheContext over the record and shares it with the sheet adaptor and
 * with every cell format, which use it as their border cache. Default formats, watermarks and drop
 * tables are later resolved through that same cache. The default cell, value and text formats are
 * looked up on first access and kept in fields, while the row and column defaults are built
 * eagerly from record sizes. Setters and mutation methods throw instead of changing the record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Presentation.Delta;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Core.Collections;

namespace Sollavo.Runtime.Presentation.Records
{
    internal class FormPresentation : NavigableBase<string>, IFormPresentation
    {
        private readonly FormPresentationRecord _record;
        private readonly IItemProvider<string, ISheetPresentation> _sheets;
        /// <summary>
        /// Resolves format indices, uniform ids and borders for this record. The same instance is
        /// handed to the sheet adaptor and to each cell format, so all of them resolve against one
        /// cache.
        /// </summary>
        private readonly CacheContext _cacheContext;

        /// <summary>
        /// These three fields are filled lazily by the matching Default getters, and null means not
        /// yet resolved.
        /// </summary>
        private ICellFormat _defaultCellFormat;
        private ValueFormat _defaultValueFormat;
        private TextFormat _defaultTextFormat;
        private RowFormat _defaultRowFormat;
        private ColFormat _defaultColFormat;

        public FormPresentation(FormPresentationRecord record)
        {
            _record = record;
            // The row and column defaults are built once here from record sizes. This differs from
            // the cell, value and text defaults, which resolve through the cache on demand.
            _defaultRowFormat = new RowFormat(_record.DefaultRowHeight, false);
            _defaultColFormat = new ColFormat(_record.DefaultColWidth, false);
            _cacheContext = new CacheContext(_record);
            _sheets = new ArrayItemProvider<string, ISheetPresentation>(new SheetPresentationAdaptor(this, _record, _cacheContext));
            // Each cell format receives the shared cache as its border cache, so border lookups
            // made from a format resolve against this record's data.
            for (var i = 0; i < _record.CellFormats.Length; i++)
                _record.CellFormats[i].BorderCache = _cacheContext;
        }

        public override string Id
        {
            // The form's identity in navigation is its record name, the same value Name returns.
            get { return _record.Name; }
        }

        public bool Equals(IFormPresentation other)
        {
            return FormPresentationEqualityComparer.Default.Equals(this, other);
        }

        public string Name
        {
            get { return _record.Name; }
            set { throw new InvalidOperationException(); }
        }

        public ICellFormat DefaultCellFormat
        {
            // Resolves the record's default cell format index through the int-keyed cell format
            // view of the cache. The cast selects which IRecordItemCache implementation on
            // CacheContext is used. If the lookup returns null, it is retried on the next read.
            get { return _defaultCellFormat ?? (_defaultCellFormat = ((IRecordItemCache<int, ICellFormat>)_cacheContext).GetItem(_record.DefaultCellFormat)); }
        }

        public ValueFormat DefaultValueFormat
        {
            get
            {
                // This follows the same lazy pattern as DefaultCellFormat, using the ValueFormat
                // view of the cache.
                return _defaultValueFormat ?? (_defaultValueFormat = ((IRecordItemCache<int, ValueFormat>)_cacheContext).GetItem(_record.DefaultValueFormat));
            }
        }

        public TextFormat DefaultTextFormat
        {
            get
            {
                return _defaultTextFormat ?? (_defaultTextFormat = ((IRecordItemCache<int, TextFormat>)_cacheContext).GetItem(_record.DefaultTextFormat));
            }
        }

        public RowFormat DefaultRowFormat
        {
            get { return _defaultRowFormat; }
        }

        public ColFormat DefaultColFormat
        {
            get { return _defaultColFormat; }
        }

        public IItemProvider<string, ISheetPresentation> Sheets
        {
            get { return _sheets; }
        }

        public void SetDefaultTextFormat(TextFormat format)
        {
            throw new InvalidOperationException();
        }

        public void SetDefaultValueFormat(ValueFormat format)
        {
            throw new InvalidOperationException();
        }

        public void SetDefaultRowFormat(RowFormat format)
        {
            throw new InvalidOperationException();
        }

        public void SetDefaultColFormat(ColFormat format)
        {
            throw new InvalidOperationException();
        }

        public void MoveSheet(string name, int newPosition)
        {
            throw new InvalidOperationException();
        }

        public int CellFormatCount
        {
            get { return _record.CellFormats.Length; }
        }

        public ICellFormat GetCellFormatByIndex(int formatIndex)
        {
            // Indexes the record array directly, so any index outside 0 to CellFormatCount minus 1
            // throws IndexOutOfRangeException. The returned format already carries the border
            // cache set in the constructor.
            return _record.CellFormats[formatIndex];
        }

        public ICellFormat AddUniqueCellFormat(ICellFormat format)
        {
            throw new NotImplementedException();
        }

        public ICellFormat CreateLocalCellFormat(ICellFormat existing)
        {
            throw new NotImplementedException();
        }

        public ICellFormat CreateAppliedCellFormat(ICellFormat existing, ICellFormatDelta toApply)
        {
            throw new NotImplementedException();
        }

        public TextFormat CreateAppliedTextFormat(TextFormat existing, TextFormatDelta toApply)
        {
            throw new NotImplementedException();
        }

        public ValueFormat CreateAppliedValueFormat(ValueFormatDelta other)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<WatermarkPresentation> Watermarks
        {
            get
            {
                // This is a deferred query. Each enumeration creates new WatermarkPresentation
                // objects and resolves the binding id and text format through the cache again.
                return from wmr in _record.Watermarks
                       select new WatermarkPresentation
                       {
                           BoundItem = _cacheContext.GetUniformId(wmr.BindingId),
                           TextFormat = _cacheContext.GetTextFormat(wmr.TextFormat, false)
                       };
            }
        }

        public void AddWatermarks(IEnumerable<WatermarkPresentation> watermarks)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<DropTable> DropTables
        {
            get
            {
                // Like Watermarks, this is a deferred projection that creates fresh DropTable
                // objects on every enumeration.
                return from dt in _record.DropTables
                       select new DropTable
                       {
                           BoundItem = _cacheContext.GetUniformId(dt.BindingId),
                           Destination = dt.Destination,
                           DisplayColumns = dt.DisplayColumns.Split(new[] { ":" }, StringSplitOptions.RemoveEmptyEntries),
                           DropTableType = dt.DropTableType,
                           EditOnly = dt.EditOnly,
                           IncludeBlank = dt.IncludeBlank,
                           LimitToList = dt.LimitToList,
                           MappingRange = dt.MappingRange,
                           ReturnColumn = dt.ReturnColumn,
                           Source = dt.Source
                       };
            }
        }

        public void AddDropTables(IEnumerable<DropTable> dropTables)
        {
            throw new NotImplementedException();
        }

        protected override UniformIdAxis GetUniformIdAxis()
        {
            return FormsetUniformIdAxis.FormPresentation;
        }

        public override INavigableByUniformId ParentNavigator
        {
            // A null parent places the form at the top of its uniform-id navigation chain.
            get { return null; }
        }

        public override IHasUniformId GetChild(IUniformIdSegment segment)
        {
            throw new NotImplementedException();
        }
    }
}
