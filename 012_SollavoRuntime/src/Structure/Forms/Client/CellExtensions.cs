/*
 * Reads, writes and flips the estimated flag that a runtime element keeps in its metadata under
 * the standard Estimated key.
 */
using Sollavo.Core;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Client
{
	public static class CellExtensions
	{
		public static bool IsEstimated(this IRuntimeElement cell) {
			// A missing entry reads as false, so an element never marked counts as not estimated.
			return cell.Metadata.GetValueOrDefault(StandardRuntimeMetadata.Estimated, false).AsBool;
		}

		public static void SetEstimated(this IRuntimeElement cell, bool estimated) {
			cell.Metadata.SetValue (StandardRuntimeMetadata.Estimated, estimated);
		}

		public static bool ToggleEstimated(this IRuntimeElement cell)
		{
			// The new value is written back and also returned to the caller.
			bool isEstimated = cell.IsEstimated ();
			bool toEstimate = !isEstimated;
			SetEstimated(cell, toEstimate);
			return toEstimate;
		}

		public static bool CanOverride(this IRuntimeElement cell)
		{
			return true;
		}
	}
}
