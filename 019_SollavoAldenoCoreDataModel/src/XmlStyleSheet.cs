/*
 * Pairs a style sheet name with the sheet's contents held as a string.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class XmlStyleSheet
	{
		public virtual string SheetName
		{
			get;
			set;
		}

		public virtual string StyleSheetData
		{
			get;
			set;
		}
	}
}
