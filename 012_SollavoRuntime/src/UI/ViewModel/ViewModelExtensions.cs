/*
 * Helpers over formset view models for reading the active form, switching the active form or sheet
 * by FormKey, reading a form key out of a view location and testing a view's hidden flag. The two
 * setters return false and leave the formset unchanged when no match is found.
 */
using System;
using System.Linq;
using System.Windows;
using Sollavo.Core;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.UI.ViewModel;

namespace Sollavo.Runtime.UI.ViewModel
{
    public static class ViewModelExtensions
    {
        public static TForm ActiveForm<TFormset, TForm, TFormsetView, TFormView, TSheetView>(this IFormsetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView> formset)
            where TForm : class
            where TFormsetView : IFormsetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
            where TFormView : class, IFormViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
            where TSheetView : ISheetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
        {
            // Null when no form view is active.
            return formset.ActiveFormView?.Form;
        }

        public static bool SetActiveForm<TFormset, TForm, TFormsetView, TFormView, TSheetView>(this IFormsetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView> formset, FormKey formKey)
            where TForm : class
            where TFormsetView : IFormsetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
            where TFormView : class, IFormViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
            where TSheetView : ISheetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
        {
            // The first view with this key wins; a missing view gives null, which the type pattern
            // rejects, so false is returned.
            if (formset.FormViews.FirstOrDefault(f => f.FormKey == formKey) is TFormView formView)
            {
                formset.ActiveFormView = formView;
                return true;
            }
            return false;
        }

        public static bool SetActiveSheet<TFormset, TForm, TFormsetView, TFormView, TSheetView>(this IFormsetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView> formset, FormKey formKey, Func<TSheetView, bool> whichSheet)
            where TForm : class
            where TFormsetView : IFormsetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
            where TFormView : class, IFormViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
            where TSheetView : class, ISheetViewModel<TFormset, TForm, TFormsetView, TFormView, TSheetView>
        {
            // Only sheets of the matching form are offered to whichSheet, and both lookups must
            // succeed before ActiveSheetView is set; ActiveFormView is not changed here.
            if (formset.FormViews.FirstOrDefault(f => f.FormKey == formKey) is TFormView formView &&
                formView.SheetViews.FirstOrDefault(whichSheet) is TSheetView sheetView)
            {
                formset.ActiveSheetView = sheetView;
                return true;
            }
            return false;
        }

        public static FormKey GetFormFromViewLocation(this IUniformId location)
        {
            var formLocation = location.GetParentId(FormsetUniformIdAxis.FormView);
            // When the location has no FormView ancestor, FormKey.Null is returned rather than a
            // failure.
            return formLocation?.Segment.GetValue<FormKey>() ?? FormKey.Null;
        }

        public static bool IsHidden(this ISheetViewInfo viewInfo)
        {
            // Tests only the Hidden bit, so other flags set alongside it make no difference.
            return (viewInfo.Flags & SheetViewInfoFlags.Hidden) != 0;
        }
    }
}
