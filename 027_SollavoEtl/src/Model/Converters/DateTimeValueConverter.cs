/*
 * Three converters that read a data value's text as a boolean, a DateTime or a plain string. Each
 * returns a Result success, or a failure message containing the raw text.
 */
using Sollavo.Core;
using Sollavo.Etl.Model.Values;
using System;

namespace Sollavo.Etl.Model.Converters
{
    public class BooleanValueConverter : IDataValueConverter<bool>
    {
        public Result<bool> Convert(IDataValue input)
        {
            // "1" and "0" are rewritten to "true" and "false" first; bool.TryParse then accepts
            // those words in any case and with surrounding whitespace, so " TRUE " converts but
            // "yes" fails.
            string rawValue = input.Value.ToString();

            if (rawValue == "1")
            {
                rawValue = "true";
            }
            if (rawValue == "0")
            {
                rawValue = "false";
            }

            return (bool.TryParse(rawValue, out bool value))
                ? Result.Success(value)
                : Result.Failure<bool>("Unable to parse {0} to a boolean value".FormatWith(rawValue));
        }
    }

    public class DateTimeValueConverter : IDataValueConverter<DateTime>
    {
        private static readonly Range<int> YearRange = Range.Create(1900, 2100);

        public Result<DateTime> Convert(IDataValue input)
        {
            string rawValue = input.Value.ToString();

            // A bare four-digit year becomes January 1st, so "2023" turns into "01/01/2023", which
            // reads the same whether the culture puts the month or the day first. Years outside
            // YearRange, such as "1850", are passed on unchanged.
            if (rawValue.Length == 4 && !rawValue.Contains("/") && !rawValue.Contains("-") && int.TryParse(rawValue, out int year))
            {
                if (YearRange.IsInRange(year))
                {
                    rawValue = $"01/01/{rawValue}";
                }
            }

            // DateTime.TryParse reads every remaining input with the current culture's rules.
            return (DateTime.TryParse(rawValue, out DateTime value))
                ? Result.Success(value)
                : Result.Failure<DateTime>("Unable to parse {0} to a DateTime value".FormatWith(rawValue));
        }
    }

    public class StringValueConverter : IDataValueConverter<string>
    {
        public Result<string> Convert(IDataValue input)
        {
            var value = input.Value.ToString();

            return Result.Success(value);
        }
    }
}
