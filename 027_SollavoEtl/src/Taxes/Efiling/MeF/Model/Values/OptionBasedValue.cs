using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Values;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Values
{
    /// <summary>
    /// The value of the named option of the run, or the default value when the run has no such
    /// option.
    /// </summary>
    public class OptionBasedValue<T> : IDataValue
    {
        private readonly Options _options;
        private readonly string _optionName;
        private readonly IDataValue _defaultValue;

        public OptionBasedValue(IEtlSession session, Options options, string optionName, IDataValue defaultValue)
        {
            _options = options;
            _optionName = optionName;
            _defaultValue = defaultValue;
        }

        public object Value => _options != null && _options.HasOption(_optionName)
            ? _options.Item(_optionName).GetValue<T>()
            : _defaultValue.Value;

        public bool IsEmpty => ConstDataValue.Create(Value).IsEmpty;
    }
}
