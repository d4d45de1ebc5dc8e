using System;

namespace Sollavo.Etl.Model.Values
{
    /// <summary>
    /// A value computed on each read; it counts as empty as a <see cref="ConstDataValue{T}"/> of
    /// the same value would.
    /// </summary>
    public class DelegateDataValue : LazyDataValue
    {
        private readonly bool _isNeverEmpty;

        public DelegateDataValue(Func<object> valueFunc, bool isNeverEmpty)
            : base(valueFunc)
        {
            _isNeverEmpty = isNeverEmpty;
        }

        public override bool IsEmpty => ConstDataValue.Create(Value, _isNeverEmpty).IsEmpty;
    }
}
