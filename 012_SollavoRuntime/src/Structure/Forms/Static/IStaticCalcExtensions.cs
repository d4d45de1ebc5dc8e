/*
 * Adds HasSheet, which reports whether a form has a sheet whose name matches the given name,
 * ignoring case.
 */
using System.Linq;

namespace Sollavo.Runtime.Structure.Forms.Static
{
	public static class IStaticCalcExtensions
	{
		public static bool HasSheet(this IStaticCalcForm form, string sheetName)
		{
			return form.Sheets.Items.Any(s => s.Name.EqualsIgnoreCase(sheetName));
		}
	}
}
