/*
 * Supplies fixed encoded strings for common values in the same prefix format as
 * StringValueCreator. "S" is a string with no text, "N" the empty value, "?" unset, "|" the
 * sentinel, "BT" and "BF" the booleans, and "I0" and "R0" the int and double zeros. Each Create
 * method returns its constant, so every call yields an equal string.
 */
namespace Sollavo.Core.Values.Proxy.Implementation.String
{
    public class StringValueCreatorTraits : IValueCreatorTraits<string>
    {
        #region Constants

        /// <summary>
        /// A bare string prefix, which the decoder reads as a string with no characters.
        /// </summary>
        public const string EmptyStringString = "S";
        public const string EmptyValueString = "N";
        public const string UnsetValueString = "?";
        public const string SentinalValueString = "|";
        public const string TrueValueString = "BT";
        public const string FalseValueString = "BF";
        public const string IntegerZeroValueString = "I0";
        public const string DoubleZeroValueString = "R0";

        #endregion

        #region IValueCreatorTraits<string> Members

        public string CreateEmptyString()
        {
            return EmptyStringString;
        }

        public string CreateEmptyValue()
        {
            return EmptyValueString;
        }

        public string CreateUnsetValue()
        {
            return UnsetValueString;
        }

        public string CreateSentinalValue()
        {
            return SentinalValueString;
        }

        public string CreateTrueValue()
        {
            return TrueValueString;
        }

        public string CreateFalseValue()
        {
            return FalseValueString;
        }

        public string CreateIntegerZeroValue()
        {
            return IntegerZeroValueString;
        }

        public string CreateDoubleZeroValue()
        {
            return DoubleZeroValueString;
        }

        #endregion
    }
}
