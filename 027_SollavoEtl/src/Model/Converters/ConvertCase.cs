/*
 * Converts a data value's text to upper or lower case using invariant-culture rules.
 */
using Sollavo.Core;
using Sollavo.Etl.Model.Values;

namespace Sollavo.Etl.Model.Converters
{
    public enum ConvertCase
    {
        Upper,
        Lower
    }

    public class CaseValueConverter : IDataValueConverter<string>
    {
        private readonly ConvertCase _convertCase;

        public CaseValueConverter(ConvertCase convertCase)
        {
            _convertCase = convertCase;
        }

        public Result<string> Convert(IDataValue input)
        {
            // Value must be non-null because ToString is called on it directly; empty text
            // short-circuits to a successful empty string.
            var value = input.Value.ToString();

            if (string.IsNullOrEmpty(value))
            {
                return Result.Success(string.Empty);
            }

            // Whitespace is not trimmed, so " ab " becomes " AB " under Upper.
            return _convertCase == ConvertCase.Upper
                ? Result.Success(value.ToUpperInvariant())
                : Result.Success(value.ToLowerInvariant());
        }
    }
}
