/*
 * Finds the first available view whose display name exactly equals the sheet name taken from the
 * sheet's uniform id, compared case-sensitively, and returns null when none matches.
 */
using System.Linq;
using System.Windows;
using Sollavo.Core.Collections;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Structure.Forms.Active;

namespace Sollavo.Runtime.UI.ViewModel
{
    public static class ViewManagerExtensions
    {
        public static IAvailableSheetView ChooseAvailableViewBySheetName<TViewModelOwner>(this IFormViewManager<TViewModelOwner> formViewManager, INavigableByUniformId sheet)
        {
            string sheetName = sheet.UniformId.GetSheetName();
            return formViewManager.AvailableViews.FirstOrDefault(vi => vi.ViewInfo.DisplayName == sheetName);
        }
    }
}
