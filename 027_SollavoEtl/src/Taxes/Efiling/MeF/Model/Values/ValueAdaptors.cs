using System;
using System.Globalization;
using System.Linq;
using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Converters;
using Sollavo.Etl.Model.Values;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;
using Sollavo.Etl.Taxes.Restrictions;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Values
{
    /// <summary>
    /// The adaptors TypeInfoAdaptingVisitor puts over node values to give them the text the
    /// schema type asks for. A value an adaptor can't read passes through unchanged.
    /// </summary>
    public abstract class ValueAdaptorBase : IDataValue
    {
        protected ValueAdaptorBase(IDataValue dataValue)
        {
            DataValue = dataValue;
        }

        protected IDataValue DataValue { get; private set; }

        public abstract object Value { get; }

        public virtual bool IsEmpty => ConstDataValue.Create(Value).IsEmpty;
    }

    /// <summary>
    /// CheckboxType: a checked box ("X", "1", "true", "yes") gives "X"; an unchecked one is empty.
    /// </summary>
    public class CheckBoxValueAdaptor : ValueAdaptorBase
    {
        public CheckBoxValueAdaptor(IDataValue dataValue, IEtlTarget target) : base(dataValue)
        {
        }

        public override object Value
        {
            get
            {
                var v = DataValue.Value;
                if (v is bool) return (bool)v ? "X" : string.Empty;
                var s = Convert.ToString(v, CultureInfo.InvariantCulture)?.Trim() ?? string.Empty;
                return new[] { "X", "1", "TRUE", "YES", "Y" }.Contains(s.ToUpperInvariant()) ? "X" : string.Empty;
            }
        }
    }

    /// <summary>
    /// Dates and times written in the given format ("yyyy-MM-dd").
    /// </summary>
    public class DateTimeValueAdaptor : ValueAdaptorBase
    {
        private readonly string _format;

        public DateTimeValueAdaptor(IDataValue dataValue, string format) : base(dataValue)
        {
            _format = format;
        }

        public override object Value
        {
            get
            {
                if (DataValue.Value is DateTime) return ((DateTime)DataValue.Value).ToString(_format, CultureInfo.InvariantCulture);
                var r = new DateTimeValueConverter().Convert(DataValue);
                return r.IsSuccess ? r.Value.ToString(_format, CultureInfo.InvariantCulture) : DataValue.Value;
            }
        }
    }

    /// <summary>
    /// MonthType and MonthDayType: a month number gives "--MM", a date gives "--MM-dd".
    /// </summary>
    public class MonthDateTimeValueAdaptor : ValueAdaptorBase
    {
        public MonthDateTimeValueAdaptor(IDataValue dataValue) : base(dataValue)
        {
        }

        public override object Value
        {
            get
            {
                int month;
                if (int.TryParse(Convert.ToString(DataValue.Value, CultureInfo.InvariantCulture), out month))
                    return "--" + month.ToString("00");
                var r = new DateTimeValueConverter().Convert(DataValue);
                return r.IsSuccess ? r.Value.ToString("--MM-dd", CultureInfo.InvariantCulture) : DataValue.Value;
            }
        }
    }

    /// <summary>
    /// Text with the given characters taken out ("123-45-6789" to "123456789").
    /// </summary>
    public class StripingValueAdaptor : ValueAdaptorBase
    {
        private readonly string _strip;

        public StripingValueAdaptor(IDataValue dataValue, string strip) : base(dataValue)
        {
            _strip = strip;
        }

        public override object Value
        {
            get
            {
                var v = DataValue.Value;
                return v == null ? null : new string(v.ToString().Where(c => _strip.IndexOf(c) < 0).ToArray());
            }
        }
    }

    /// <summary>
    /// RatioType: a percentage above 1 ("25") becomes the ratio (0.25), written with the type's
    /// fraction digits when it has them.
    /// </summary>
    public class RatioValueAdaptor : ValueAdaptorBase
    {
        private readonly TypeInfo _typeInfo;

        public RatioValueAdaptor(MefValueNode node, TypeInfo typeInfo) : base(node.DataValue)
        {
            _typeInfo = typeInfo;
        }

        public override object Value
        {
            get
            {
                decimal ratio;
                if (!decimal.TryParse(Convert.ToString(DataValue.Value, CultureInfo.InvariantCulture), NumberStyles.Number, CultureInfo.InvariantCulture, out ratio))
                    return DataValue.Value;
                if (ratio > 1) ratio /= 100;
                var digits = _typeInfo.Restrictions.OfType<FacetRestriction>().SelectMany(r => r.Facets).OfType<FractionDigitsFacet>().FirstOrDefault();
                return digits != null ? Math.Round(ratio, digits.Length).ToString("0." + new string('#', digits.Length), CultureInfo.InvariantCulture) : ratio.ToString(CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// A union type: the first member type with an adaptor adapts the value.
    /// </summary>
    public class UnionTypeAdaptorValue : ValueAdaptorBase
    {
        private readonly ValueAdaptorCache _cache;
        private readonly MefValueNode _node;

        public UnionTypeAdaptorValue(ValueAdaptorCache cache, MefValueNode node) : base(node.DataValue)
        {
            _cache = cache;
            _node = node;
        }

        public override object Value
        {
            get
            {
                var adapted = _node.NodeInfo.TypeInfo.UnionMemberTypes.Select(t => _cache.AdaptNodeValue(_node, t)).FirstOrDefault(r => r.IsSuccess);
                return adapted != null ? adapted.Value.Value : DataValue.Value;
            }
        }
    }

    /// <summary>
    /// Text in upper or lower case.
    /// </summary>
    public class CaseAdaptingValue : ConvertingDataValue<string>
    {
        public CaseAdaptingValue(IDataValue dataValue, ConvertCase convertCase)
            : base(dataValue, new CaseValueConverter(convertCase))
        {
        }

        public override bool IsEmpty => string.IsNullOrEmpty(TypedValue);
    }
}
