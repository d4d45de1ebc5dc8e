/*
 * Replaces node values with adaptors chosen by schema type, working on children before their
 * parent. A type name registered in the cache decides the adaptor first. If that fails, an
 * enumeration-restricted element gets its value swapped for the matching enumeration string. A
 * node that neither path handles keeps its value.
 */
using Sollavo.Core;
using Sollavo.Etl.Model;
using Sollavo.Etl.Taxes.Efiling.MeF.Model.Values;
using Sollavo.Etl.Model.Values;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    public class TypeInfoAdaptingVisitor : IValueNodeVisitor<MefValueNode>
    {
        /// <summary>
        /// Maps schema type names to factories that wrap a node's DataValue.
        /// </summary>
        private readonly ValueAdaptorCache _cache = new ValueAdaptorCache();

        public TypeInfoAdaptingVisitor(IEtlTarget target)
        {
            // The checkbox adaptor is the only one that receives the ETL target.
            _cache.AddValueFactory("CheckboxType", (n, ti) => new CheckBoxValueAdaptor(n.DataValue, target));
            _cache.AddValueFactory("DateType", (n, ti) => new DateTimeValueAdaptor(n.DataValue, "yyyy-MM-dd"));
            _cache.AddValueFactory("YearMonthType", (n, ti) =>  new DateTimeValueAdaptor(n.DataValue, "yyyy-MM"));
            _cache.AddValueFactory("MonthType", (n, ti) => new MonthDateTimeValueAdaptor(n.DataValue));
            _cache.AddValueFactory("MonthDayType", (n, ti) => new MonthDateTimeValueAdaptor(n.DataValue));
            _cache.AddValueFactory("YearType", (n, ti) => new DateTimeValueAdaptor(n.DataValue, "yyyy"));
            // Phone, ZIP, EIN and SSN types all share the same adaptor built with "-".
            _cache.AddValueFactory("PhoneNumberType", (n, ti) => new StripingValueAdaptor(n.DataValue, "-"));
            _cache.AddValueFactory("ZIPCodeType", (n, ti) => new StripingValueAdaptor(n.DataValue, "-"));
            _cache.AddValueFactory("EINType", (n, ti) => new StripingValueAdaptor(n.DataValue, "-"));
            _cache.AddValueFactory("SSNType", (n, ti) => new StripingValueAdaptor(n.DataValue, "-"));
            // The ratio adaptors get the whole node and its type info instead of only the
            // DataValue.
            _cache.AddValueFactory("RatioType", (n, ti) => new RatioValueAdaptor(n, ti));
            _cache.AddValueFactory("LargeRatioType", (n, ti) => new RatioValueAdaptor(n, ti));
            _cache.AddValueFactory("TimestampType", (n, ti) => new DateTimeValueAdaptor(n.DataValue, "yyyy-MM-ddTHH:mm:ssK"));
        }

        public string Name => "AdaptingTypesUsingTypeInfo";

        public void Visit(MefValueNode node)
        {
            node.Children.ForEach(c => c.Visit(this));

            AdaptValue(node);
        }

        /// <summary>
        /// A success from the cache stops the work here, so enumeration matching is used only for
        /// types without a working cache entry.
        /// </summary>
        private void AdaptValue(MefValueNode node)
        {
            var result = _cache.AdaptNodeValue(node);
            if (result.IsSuccess)
            {
                node.Value = result.Value;
                return;
            }

            result = AdaptForEnumerationValue(node);

            if (result.IsSuccess)
            {
                node.Value = result.Value;
            }
        }

        /// <summary>
        /// Each guard returns a failure with its reason. Its only caller ignores the reason and
        /// leaves the node as it is.
        /// </summary>
        private static Result<IDataValue> AdaptForEnumerationValue(MefValueNode node)
        {
            var ei = node.ElementInfo;

            if (ei == null)
            {
                return Result.Failure<IDataValue>("No ElementInfo for node.");
            }

            var ti = ei.TypeInfo;
            if (ti == null)
            {
                return Result.Failure<IDataValue>("No TypeInfo on element.");
            }

            if (!ti.HasEnumerationRestrictions)
            {
                return Result.Failure<IDataValue>("No EnumerationRetrictions.");
            }

            var di = node.DataValue;

            if (di == null)
            {
                return Result.Failure<IDataValue>("No DataValue assigned to Node");
            }

            var orgvalue = di.Value;

            if (orgvalue == null)
            {
                return Result.Failure<IDataValue>("No DataValue.Value assigned to Node");
            }

            // The raw value is compared as text, so a number such as 1 is matched as "1".
            var strvalue = orgvalue.ToString();

            var en = ti.GetMatchingEnumeration(strvalue);
            // A null or empty result counts as no match.
            if (!string.IsNullOrEmpty(en))
            {
                return Result.Success(ConstDataValue.Create(en));
            }

            return Result.Failure<IDataValue>("No Matching Enumeration");
        }
    }
}
