/*
 * Fills gaps in statement copies: it reads each element's third slot segment, and for any copy
 * above 1 whose preceding copy never appears, it appends one placeholder element with a null value
 * to the set it returns.
 */
namespace Sollavo.Etl.LorviLin.Internal
{
	using System.Collections.Generic;
	using System.Linq;

	using Sollavo.Etl.Processing;
	using IDataElementProcessor = Sollavo.Etl.Processing.IDataElementProcessor;

	/// <summary>Defines the <see cref="MissingCopyInsertionProcessor" />.</summary>
	public class MissingCopyInsertionProcessor : IDataElementProcessor
	{
		/// <summary>Gets the Name.</summary>
		public string Name => "MultiPageFormCopyInsertion";

		/// <summary>The Process.</summary>
		/// <param name="context">The context<see cref="IDataElementProcessorContext" />.</param>
		/// <param name="data">The data<see cref="IDataElementSet" />.</param>
		/// <returns>The <see cref="IDataElementSet" />.</returns>
		public IDataElementSet Process(IDataElementProcessorContext context, IDataElementSet data)
		{
			var completeStatements = new Dictionary<DataSlotSegment, object>();
			var incompleteStatements = new Dictionary<DataSlotSegment, IDataElement>();

			foreach (var elem in data.Elements)
			{
				// Slots with fewer than three segments have no statement segment and are skipped.
				if (elem.Slot.SegmentCount >= 3)
				{
					var statementSeg =
						elem.Slot.Segments.Skip(2).Take(1).FirstOrDefault();
					if (statementSeg != null && !completeStatements.ContainsKey(statementSeg))
					{
						completeStatements.Add(statementSeg, null);
						if (statementSeg.Copy > 1)
						{
							var previousCopyNumber = statementSeg.Copy - 1;
							var incompleteCopySegment = new DataSlotSegment(statementSeg.Id, previousCopyNumber);
							// Only the copy just below is checked; with copies 3 and 4 present and
							// 1 and 2 absent, only copy 2 gets a placeholder.
							if (!completeStatements.ContainsKey(incompleteCopySegment) &&
								!incompleteStatements.ContainsKey(incompleteCopySegment))
							{
								var segments = elem.Slot.Segments.ToList();
								segments[2] = incompleteCopySegment;
								var newSlot = new DataSlot(segments);
								incompleteStatements.Add(
									incompleteCopySegment,
									new DataElement(newSlot, null));
							}
						}
					}
				}
			}

			// A placeholder's copy may turn up later in the scan, so it is checked again here;
			// adding only after the scan keeps the set unchanged while it is enumerated.
			foreach (var kv in incompleteStatements)
			{
				if (!completeStatements.ContainsKey(kv.Key))
				{
					data.Add(kv.Value);
				}
			}

			return data;
		}
	}
}
