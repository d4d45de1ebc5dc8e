/*
 * Builds and classifies the prefixed strings that stand for runtime-only values in the string
 * value domain. PrefixToType maps a string's first character to its variant type, and the string
 * proxy's GetValueType calls it. The CreateValue methods and CreateReflectReference write the
 * invariant-culture text of a VariantTypeNum, then a marker character, then any payload.
 */
namespace Sollavo.Runtime.Values.Proxy.Implementation.String
{
    using System;
    using System.Globalization;


    using Core.Values.Proxy;
    using Core.Values.Proxy.Implementation.String;
    using Sollavo.Runtime.Reference;

    public class RuntimeStringValueCreator : OpenStringValueCreator<RuntimeStringValueProxy>
    {
        /// <summary>
        /// Hides the base static method. The seven prefixes the core creator knows are forwarded to
        /// it, and the runtime prefixes are mapped here, so 'T' gives ArrayRef and 'L' gives
        /// Lambda.
        /// </summary>
        public static new VariantType PrefixToType(char prefix)
        {
            switch (prefix)
            {
                case '!':
                case '@':
                case '#':
                case '+':
                case '-':
                case '?':
                case '&':
                    return OpenStringValueCreator<RuntimeStringValueProxy>.PrefixToType(prefix);

                case '_':
                    return Core.Values.Proxy.VariantType.Error;
                case 'V':
                    return VariantType.ValueArray;
                case 'C':
                    return VariantType.CellDataArray;
                case 'L':
                    return VariantType.Lambda;
                case 'R':
                    return VariantType.ReflectedReference;
                case 'T':
                    return VariantType.ArrayRef;
                default:
                    // Any other first character throws instead of returning Unknown, so
                    // GetValueType also throws on a string with an unmapped prefix.
                    throw new ArgumentException("Value with unsupported prefix", "value");
            }
        }

        public string CreateValue(CalcValueError value)
        {
            var numType = ((VariantTypeNum)VariantType.Error).ToString(CultureInfo.InvariantCulture);
            return numType + '_' + value;
        }

        public string CreateValue(IReference reference)
        {
            var numType = ((VariantTypeNum)VariantType.Reference).ToString(CultureInfo.InvariantCulture);
            return numType + '$' + reference.UniformReference.SerializedString;
        }

        public string CreateValue(RuntimeLambda<string> lambda)
        {
            var numType = ((VariantTypeNum)VariantType.Lambda).ToString(CultureInfo.InvariantCulture);
            return numType + 'L';
        }

        public string CreateReflectReference(string innerReference)
        {
            var numType = ((VariantTypeNum)VariantType.ReflectedReference).ToString(CultureInfo.InvariantCulture);
            return numType + 'R' + innerReference;
        }

    }
}
