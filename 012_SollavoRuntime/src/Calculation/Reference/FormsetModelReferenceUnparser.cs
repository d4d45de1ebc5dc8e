/*
 * Turns cell, range and indirect references back into formula text, and uses the navigation
 * context to decide how much to put in front. UnparseReference dispatches on the reference type.
 * Each handler builds the text that follows the sheet name and hands it to
 * UnparseSheetLevelReference. That method compares the reference's sheet and form ancestors with
 * the context's: the same sheet gives bare text, the same form gives a sheet prefix, and anything
 * else also names the form's table.
 */
namespace Sollavo.Runtime.Calculation.Reference;

using System;
using Core;
using Core.Matrix;
using Core.UniformId;
using Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Reference;

public class FormsetModelReferenceUnparser : IReferenceUnparserExtender
{
    public string Name => GetType().FullName;

    /// <summary>
    /// Only the three handled kinds are accepted; any other reference type throws
    /// ArgumentOutOfRangeException, so a new kind needs its own arm here.
    /// </summary>
    public string UnparseReference(INavigableByUniformId context, IReference reference, IUnparseContextAdjuster contextAdjuster) =>
        reference.ReferenceType switch
        {
            ReferenceType.Indirect => UnparseIndirectRef       (context, reference, contextAdjuster),

            ReferenceType.Cell     => UnparseCellRef           (context, reference, contextAdjuster),

            ReferenceType.Range    => UnparseRangeRef          (context, reference, contextAdjuster),

            _                      => throw new ArgumentOutOfRangeException()
        };

    private static string UnparseIndirectRef(INavigableByUniformId context, IReference reference, IUnparseContextAdjuster contextAdjuster)
    {
        // An indirect reference carries its printable text as the string value of its own id
        // segment.
        var refString = reference.ReferenceUniformId.Segment.GetValue<string>();
        return UnparseSheetLevelReference(context, reference.ReferenceUniformId, contextAdjuster, refString);
    }

    private static string UnparseCellRef(INavigableByUniformId context, IReference reference, IUnparseContextAdjuster contextAdjuster)
    {
        // The cast relies on Cell references implementing IMatrixCellReference; any other object
        // throws InvalidCastException.
        var cellRef = (IMatrixCellReference) reference;
        var cellname = cellRef.Position.ToString(cellRef.RowIsAbsolute, cellRef.ColumnIsAbsolute);
        return UnparseSheetLevelReference(context, cellRef.ReferenceUniformId, contextAdjuster, cellname);
    }

    private static string UnparseRangeRef(INavigableByUniformId context, IReference reference, IUnparseContextAdjuster contextAdjuster)
    {
        var rangeRef = (IMatrixRangeReference) reference;
        // Each corner keeps its own absolute flags, so a mixed range prints both ends as stored,
        // joined by a colon.
        var rangename = $"{rangeRef.Range.Cell1.ToString(rangeRef.Row1IsAbsolute, rangeRef.Column1IsAbsolute)}" +
                        $":" +
                        $"{rangeRef.Range.Cell2.ToString(rangeRef.Row2IsAbsolute, rangeRef.Column2IsAbsolute)}";
        return UnparseSheetLevelReference(context, rangeRef.ReferenceUniformId, contextAdjuster, rangename);
    }

    private static string UnparseSheetLevelReference(INavigableByUniformId context, IUniformId referenceId, IUnparseContextAdjuster contextAdjuster, string postSheetReferenceString)
    {
        // Either ancestor id may be null, and the branches below differ on which ones they accept.
        var sheetId = referenceId.GetParentId(FormsetUniformIdAxis.Sheet);
        var formId = referenceId.GetParentId(FormsetUniformIdAxis.FormInstance);

        if (context != null)
        {
            var contextSheetNode = context.GetParentNavigator(FormsetUniformIdAxis.Sheet);
            // Sheets are matched by their segment text, and only when the reference has no form id
            // or belongs to the same form as the context.
            if (contextSheetNode != null && sheetId != null
                && contextSheetNode.UniformId.Segment.GetValue<string>() == sheetId.Segment.GetValue<string>()
                && (formId == null || context.GetParentNavigator(FormsetUniformIdAxis.FormInstance)?.UniformId.Segment.GetValue<FormKey>() == formId.Segment.GetValue<FormKey>()))
            {
                // With no adjuster, or when Adjust fails, the caller's text is kept; a successful
                // result replaces it.
                if (contextAdjuster != null)
                {
                    var adjustSheetRefString = contextAdjuster.Adjust(context, referenceId);
                    if (adjustSheetRefString.IsSuccess)
                    {
                        postSheetReferenceString = adjustSheetRefString.Value;
                    }
                }
                return postSheetReferenceString;
            }

            // Not the context's sheet: if the forms agree, or the reference has no form, only the
            // sheet name is prefixed.
            var contextFormNode = context.GetParentNavigator(FormsetUniformIdAxis.FormInstance);
            if (formId == null || contextFormNode != null && contextFormNode.UniformId.Segment.GetValue<FormKey>() == formId.Segment.GetValue<FormKey>())
            {
                return sheetId == null
                    ? postSheetReferenceString
                    : MatrixReferenceParser.BuildRef(null, sheetId.Segment.GetValue<string>(), postSheetReferenceString);
            }
        }

        // Reached with no context or a different form; formId must be set in this branch, and the
        // sheet part is passed as empty.
        if (sheetId == null)
        {
            var formKey = formId.Segment.GetValue<FormKey>();
            return MatrixReferenceParser.BuildRef(formKey.TableName, string.Empty, postSheetReferenceString);
        }
        else
        {
            // Null is passed as the table name when the reference has no form id.
            return MatrixReferenceParser.BuildRef(formId?.Segment.GetValue<FormKey>().TableName,
                sheetId.Segment.GetValue<string>(),
                postSheetReferenceString);
        }
    }
}
