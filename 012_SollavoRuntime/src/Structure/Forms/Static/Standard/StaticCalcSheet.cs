/*
 * A worksheet inside a static calc form, keyed by name and placed on the sheet axis of the uniform
 * id scheme. It owns a 65536 by 65536 cell matrix whose factory builds each cell with this sheet
 * and its position, a case-insensitive named-reference dictionary, and lazily provided metadata.
 * GetChild routes an id segment by its axis: cell segments go to the matrix by MatrixPos, local
 * names go to the reference dictionary, and other axes throw.
 */
using System;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Matrix;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;

namespace Sollavo.Runtime.Structure.Forms.Static.Standard
{
    public class StaticCalcSheet : NavigableChildBase<IStaticCalcForm, FormMasterId, string>, IStaticCalcSheet, IHasStaticCalcForm
    {
        private readonly IItemProvider<MetadataKey, IMetadataValue> _metadata = new LazyItemProvider<MetadataKey, IMetadataValue, MetadataItemProviderTraits>();
        private readonly IItemProvider<string, IStaticCalcNamedReference> _namedReferences;
        private readonly IMatrixWithSetItem<IStaticCalcCell> _spreadsheetCells;

        public StaticCalcSheet(StaticCalcForm parent, string name)
            :
            base(parent)
        {
            Name = name;

            int width = 65536;
            int height = 65536;
            _spreadsheetCells = new MatrixWithSetItem<IStaticCalcCell>(width, height,
                pos => new StaticCalcCell(this, pos), GenericExtensionsOfT.NotNullPredicate<IStaticCalcCell>);

            // Ordinal case-insensitive keys mean "Total" and "TOTAL" reach the same reference. The
            // first lambda creates a reference with this sheet as parent, and the second renames
            // an existing entry through its key-change method.
            _namedReferences = new DictionaryItemProvider<string, IStaticCalcNamedReference>(StringComparer.OrdinalIgnoreCase, sname => new StaticCalcNamedReference<StaticCalcSheet, string>(this, sname),
                (nref, sname) => nref.ChangeKey(sname)
                );
        }

        public override IHasUniformId GetChild(IUniformIdSegment segment)
        {
            switch ((FormsetDomainAxes)segment.Axis.AxisId)
            {
                case FormsetDomainAxes.Cell:
                    return _spreadsheetCells.GetItem(segment.GetValue<MatrixPos>());
                case FormsetDomainAxes.Metadata:
                    throw new NotImplementedException("Metadata Axis not implemented on sheet");
                case FormsetDomainAxes.LocalName:
                    return NamedReferences.GetChild<string, IStaticCalcNamedReference>(segment);
                default:
                    throw new ArgumentOutOfRangeException("segment", "Invalid segment axis");
            }
        }

        public override string Id
        {
            get { return Name; }
        }

        protected override Sollavo.Core.UniformId.UniformIdAxis GetUniformIdAxis()
        {
            return FormsetUniformIdAxis.Sheet;
        }

        public IItemProvider<MetadataKey, IMetadataValue> MetadataValues
        {
            get { return _metadata; }
        }

        public string Name { get; private set; }

        public IMatrix<IStaticCalcCell> SpreadsheetCells
        {
            get { return _spreadsheetCells; }
        }

        public IItemProvider<string, IStaticCalcNamedReference> NamedReferences
        {
            get { return _namedReferences; }
        }

        void ISupportsKeyChange<string>.ChangeKey(string newKey)
        {
            // Id returns Name, so a rename through this interface also changes the sheet's id.
            Name = newKey;
        }

        /// <summary>
        /// The constructor accepts only a StaticCalcForm as parent, and this cast relies on that.
        /// </summary>
        public StaticCalcForm CalcForm
        {
            get { return (StaticCalcForm)Parent; }
        }
    }
}
