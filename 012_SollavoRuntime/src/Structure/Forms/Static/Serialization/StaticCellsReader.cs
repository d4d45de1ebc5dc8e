/*
 * Rebuilds a static calc cell from a stream of raw values. It reads three things in order: the
 * data binding id through the shared UniformIdCache, then the metadata through a
 * MetadataStreamReader wrapped around the same reader, then the formula. This order must match
 * StaticCellsWriter.WriteItem. ReadFormula first reads a component count, where zero means no
 * formula. It then turns each raw value into a builder call by its type: app-defined values tagged
 * as a packed reference, a packed function call or -111 become a reference, a function call or a
 * flow control step, late-bound values become references, and everything else becomes a constant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.IO;
using Sollavo.Core.Matrix;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Calculation.Formulas.Static;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Static.Standard;
using Sollavo.Runtime.Models.Common;

namespace Sollavo.Runtime.Structure.Forms.Static.Serialization
{
    public class StaticCellsReader : MatrixItemReaderBase<RawValue, IStaticCalcCell>
    {
        private readonly IRuntimeFunctionLibrary _functionLibrary;
        /// <summary>
        /// The same kind of cache the writer uses to store neutralized uniform ids, so ids written
        /// through it can be read back here.
        /// </summary>
        private readonly UniformIdCache _uniformIdCache;
        /// <summary>
        /// Reads metadata from the same underlying stream, so its reads interleave with this
        /// class's own reads and must happen at exactly this point.
        /// </summary>
        private readonly IIdentifiableItemReader<MetadataKey, IMetadataValue> _metadataStreamReader;
        public StaticCellsReader(IRuntimeFunctionLibrary functionLibrary, IStreamReader<RawValue> reader, UniformIdCache uniformIdCache)
            : base(reader)
        {
            _functionLibrary = functionLibrary;
            _uniformIdCache = uniformIdCache;
            // metadata reader requires Variant based reader / so needs to wrap reader
            _metadataStreamReader = new MetadataStreamReader(new VariantReaderAdaptor(reader));
        }

        /// <summary>
        /// Consumes one cell's worth of values from the stream; reading in any other order would
        /// misalign every later field and cell.
        /// </summary>
        public override void ReadItem(IStaticCalcCell item)
        {
            // store the neutralized uniformId of the referenced name; the name itself comes from the cubeStructure after deserialization...
            item.DataBindingName = _uniformIdCache.ReadUniformIdFromStream(Reader);
            // Fills the cell's existing metadata collection rather than replacing it.
            _metadataStreamReader.Read(item.MetadataValues);
            // populate the formula directly into the Formula slot before the Formula Changing stuff sees it
            ReadFormula(item.UniformId, item.PrimaryFormula);
        }

        private void ReadFormula(IUniformId context, IStaticFormulaSlot primaryFormula)
        {
            // The component count written by the formula writer; zero is also what the writer
            // emits for a null formula.
            int numComponents = Reader.ReadInt();
            if (numComponents == 0)
            {
                // this is an override cell
                primaryFormula.DeleteFormula();
                return;
            }

            // this is formula cell (could have constants in the formula too...)
            IFormulaBuilder builder = primaryFormula.GetFormulaBuilder();
            // Reserves room for the known number of components before any are added.
            builder.Reserve(numComponents);

            for (int i = 0; i < numComponents; i++)
            {
                // Each formula component is stored as exactly one raw value, so the loop reads
                // exactly numComponents values.
                RawValue item = Reader.ReadValue();
                VariantTypeInfo type = item.GetValueType();
                if (type == VariantTypeInfo.AppDefined)
                {
                    AppDefinedValue<RawValue> appDef = item.ActualValue<AppDefinedValue<RawValue>>();
                    switch (appDef.AppTypeNum)
                    {
                        // Packed references arrive as a list of raw values and are decoded by the
                        // RawValue overload of AddFormulaReference below.
                        case RuntimeAppDefinedValue.PackedReference:
                            AddFormulaReference(context, builder, appDef.Value);
                            break;

                        case RuntimeAppDefinedValue.PackedFunctionCall:
                            AddFormulaFunctionCall(builder, appDef.Value);
                            break;

                        // -111 is the same type number StaticFormulaWriter.VisitFlowControl
                        // writes, and its payload is the three-int sequence it builds.
                        case -111:
                            AddFormulaFlowControl(builder, appDef.Value.ActualValue<IEnumerable<RawValue>>());
                            break;

                        // App-defined values with any other type number are kept whole as
                        // constants, including their type tag, not just their inner value.
                        default:
                            builder.AddConstant(item);
                            break;
                    }
                }
                else if(type == VariantTypeInfo.LateBound)
                {
                    // A late-bound value already holds an IReference object, so it goes to the
                    // IReference overload instead of being unpacked.
                    AddFormulaReference(context, builder, item.ActualValue<IReference>());
                }
                else
                {
                    builder.AddConstant(item);
                }
            }
            // Called once, only after all components are added; the early return for a zero count
            // never reaches it.
            builder.FinishFormula();
        }

        /// <summary>
        /// Converts an already-built IReference into a reference that is resolved relative to the
        /// cell's own id (context). The matrix cases cast to the specific interface, and that cast
        /// throws InvalidCastException if the object does not implement it.
        /// </summary>
        private static void AddFormulaReference(IUniformId context, IFormulaBuilder builder, IReference reference)
        {
            switch (reference.ReferenceType)
            {
                case ReferenceType.Simple:
                    builder.AddReference(StaticModelReferenceCreator.Creator.CreateSimpleReference(context, reference.ReferenceUniformId));
                    break;

                case ReferenceType.Indirect:
                    builder.AddReference(StaticModelReferenceCreator.Creator.CreateIndirectReference(context, reference.ReferenceUniformId));
                    break;

                case ReferenceType.MatrixCell:
                    IMatrixCellReference matrixCell = (IMatrixCellReference)reference;
                    builder.AddReference(
                        StaticModelReferenceCreator.Creator.CreateMatrixCellReference(context,
                            reference.ReferenceUniformId,
                            matrixCell.RowIsAbsolute,
                            matrixCell.ColumnIsAbsolute));
                    break;

                case ReferenceType.MatrixRange:
                    IMatrixRangeReference matrixRange = (IMatrixRangeReference)reference;
                    builder.AddReference(
                        StaticModelReferenceCreator.Creator.CreateRangeReference(context,
                            reference.ReferenceUniformId,
                            matrixRange.Range,
                            matrixRange.Row1IsAbsolute,
                            matrixRange.Column1IsAbsolute,
                            matrixRange.Row2IsAbsolute,
                            matrixRange.Column2IsAbsolute));
                    break;

                default:
                    // Any reference type other than the four handled here stops the read with an
                    // exception.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Expects at least three entries in the order op, true span, false span. For example, [2,
        /// 3, 1] yields Op (FlowControlOp)2, TrueSpan 3 and FalseSpan 1. With fewer entries, the
        /// array indexing throws IndexOutOfRangeException.
        /// </summary>
        private static void AddFormulaFlowControl(IFormulaBuilder builder, IEnumerable<RawValue> flowArgs)
        {
            RawValue[] args = flowArgs.ToArray();
            FlowControl flow = new FlowControl
            {
                Op = (FlowControlOp)args[0].ActualValue<int>(),
                TrueSpan = args[1].ActualValue<int>(),
                FalseSpan = args[2].ActualValue<int>()
            };
            builder.AddFlowControl(flow);
        }

        /// <summary>
        /// The payload is an enhanced value whose main value is the function id and whose extra
        /// data is the argument count. For example, (42, 2) adds FunctionId(42) taking two
        /// arguments.
        /// </summary>
        private static void AddFormulaFunctionCall(IFormulaBuilder builder, RawValue value)
        {
            EnhancedValue<RawValue> callData = value.ActualValue<EnhancedValue<RawValue>>();
            int functionId = callData.Value.ActualValue<int>();
            int numArgs = callData.ExtraData.ActualValue<int>();
            builder.AddFunction(new FunctionId(functionId), numArgs);
        }

        /// <summary>
        /// Decodes a packed reference list laid out as type and id, then type-specific entries.
        /// Simple and Indirect use only the first two entries.
        /// </summary>
        private static void AddFormulaReference(IUniformId context, IFormulaBuilder builder, RawValue value)
        {
            List<RawValue> refInfo = value.ActualValue<IEnumerable<RawValue>>().ToList();

            ReferenceType refType = (ReferenceType)refInfo[0].ActualValue<int>();
            IUniformId referenceId = UniformId.FromRawVariant(refInfo[1]);
            switch (refType)
            {
                case ReferenceType.Simple:
                    builder.AddReference(StaticModelReferenceCreator.Creator.CreateSimpleReference(context, referenceId));
                    break;

                case ReferenceType.Indirect:
                    builder.AddReference(StaticModelReferenceCreator.Creator.CreateIndirectReference(context, referenceId));
                    break;

                // Entries 2 and 3 are read here, but only the absolute flags in entries 4 and 5
                // are passed to the created reference.
                case ReferenceType.MatrixCell:
                    refInfo[2].ActualValue<int>();
                    refInfo[3].ActualValue<int>();
                    bool rowAbs = refInfo[4].ActualValue<bool>();
                    bool colAbs = refInfo[5].ActualValue<bool>();
                    builder.AddReference(StaticModelReferenceCreator.Creator.CreateMatrixCellReference(context, referenceId, rowAbs, colAbs));
                    break;

                // A range uses ten entries: type, id, top, left, bottom, right, then the absolute
                // flags for row 1, column 1, row 2 and column 2.
                case ReferenceType.MatrixRange:
                    int top = refInfo[2].ActualValue<int>();
                    int left = refInfo[3].ActualValue<int>();
                    int bottom = refInfo[4].ActualValue<int>();
                    int right = refInfo[5].ActualValue<int>();
                    bool row1IsAbsolute = refInfo[6].ActualValue<bool>();
                    bool column1IsAbsolute = refInfo[7].ActualValue<bool>();
                    bool row2IsAbsolute = refInfo[8].ActualValue<bool>();
                    bool column2IsAbsolute = refInfo[9].ActualValue<bool>();
                    MatrixRange range = new MatrixRange(top, left, bottom, right);
                    builder.AddReference(StaticModelReferenceCreator.Creator.CreateRangeReference(context, referenceId, range,
                        row1IsAbsolute, column1IsAbsolute, row2IsAbsolute, column2IsAbsolute));
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
