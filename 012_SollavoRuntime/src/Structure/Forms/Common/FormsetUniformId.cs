/*
 * Builds three shared uniform ids once, in the static constructor, as a chain: current formset is
 * the root with no parent, current form sits under it, and current sheet sits under the form, each
 * carrying a null value.
 */
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Structure.Forms.Common
{
    public static class FormsetUniformId
    {
        public static readonly object NullFormsetUniformIdValue;
        public static IUniformId CurrentFormset;
        public static IUniformId CurrentForm;
        public static IUniformId CurrentSheet;

        static FormsetUniformId()
        {
            NullFormsetUniformIdValue = null;
            CurrentFormset = new UniformId(null, FormsetUniformIdAxis.CurrentFormset, NullFormsetUniformIdValue);
            CurrentForm = new UniformId(CurrentFormset, FormsetUniformIdAxis.CurrentForm, NullFormsetUniformIdValue);
            CurrentSheet = new UniformId(CurrentForm, FormsetUniformIdAxis.CurrentSheet, NullFormsetUniformIdValue);
        }
    }
}
