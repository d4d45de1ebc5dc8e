/*
 * Adds a create-only helper to a formset host. A lookup without creation first rejects an existing
 * name with InvalidOperationException, and then GetItem with true creates the formset.
 */
namespace Sollavo.Runtime.Structure.Forms.Active
{
    using System;
    using Sollavo.Core.Collections;

    public static class FormsetHostExtensions
    {
        public static IActiveFormset CreateFormset(this IFormsetHost formsetHost, string name)
        {
            var existing = formsetHost.Formsets.GetItem(name);
            if (existing != null)
            {
                throw new InvalidOperationException("Form with this name already exists");
            }

            return formsetHost.Formsets.GetItem(name, true);
        }
    }
}
