/*
 * Copies public property values by reflection onto a target's properties with case-insensitively
 * matching names, skipping nulls, and sets any matching "Specified" companion property to true.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Sollavo.Taxes.eSignature.Utils
{
    public static class SourceTypeBuilder
    {
        public static void BuildTypeFromSource(Object source, ref Object target)
        {
            PropertyInfo[] sourceProperties = source.GetType().GetProperties();

            PropertyInfo[] targetProperties = target.GetType().GetProperties();

            foreach (PropertyInfo destinationProperty in targetProperties)
            {
                // SingleOrDefault throws if the source has two names differing only by case; with
                // no match the target property is left untouched.
                PropertyInfo sourceProperty = sourceProperties.SingleOrDefault(p => p.Name.Equals(destinationProperty.Name, StringComparison.InvariantCultureIgnoreCase));

                if (sourceProperty != null)
                {
                    Object sourcePropertyValue = sourceProperty.GetValue(source, null);

                    // Null source values are skipped, so the target keeps its value and its
                    // Specified flag stays unset.
                    if (sourcePropertyValue != null)
                    {
                        destinationProperty.SetValue(target, sourcePropertyValue, null);

                        // For example, copying Amount also sets AmountSpecified to true when the
                        // target declares it.
                        String specifiedName = String.Format("{0}Specified", destinationProperty.Name);

                        PropertyInfo specifiedMember = targetProperties.SingleOrDefault(p => p.Name.Equals(specifiedName, StringComparison.InvariantCultureIgnoreCase));

                        if (specifiedMember != null)
                        {
                            specifiedMember.SetValue(target, true, null);
                        }
                    }
                }              
            }
        }
    }
}
