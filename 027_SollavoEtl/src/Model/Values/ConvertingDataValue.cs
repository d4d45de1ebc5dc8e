/*
 * Wraps another data value and passes it through a converter on every read; a failed conversion
 * yields default(T), such as null or zero, and subclasses decide emptiness.
 */
using Sollavo.Core;

namespace Sollavo.Etl.Model.Values
{
	public abstract class ConvertingDataValue<T> : IDataValue
	{
		private readonly IDataValueConverter<T> _converter;
		private readonly IDataValue _dataValue;

		protected ConvertingDataValue(IDataValue dataValue, IDataValueConverter<T> converter)
		{
			_dataValue = dataValue;
			_converter = converter;
		}

		public abstract bool IsEmpty { get; }
		public virtual object Value
		{
			get
			{
				var v = ConvertValue();
				return !v.IsSuccess ? default(T) : v.Value;
			}
		}

		protected T TypedValue
		{
			get
			{
				Result<T> r = ConvertValue();
				return r.IsSuccess ? r.Value : default(T);
			}
		}

		protected Result<T> ConvertValue()
		{
			return _converter.Convert(_dataValue);
		}
	}
}
