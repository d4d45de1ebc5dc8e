/*
 * Provides the key of a form: a name plus an instance number, where names compare, equate and hash
 * without regard to case. It also converts to and from table names. TableName builds one from the
 * key, and Parse reads the instance back from a "__<digits>.vts" suffix.
 */
using System;
using System.Text.RegularExpressions;
using Sollavo.Core;

namespace Sollavo.Runtime.Structure.Forms.Common
{
    [SollavoImmutable]
    [System.Diagnostics.DebuggerDisplay("FormKey(Name:{Name}, InstanceId:{InstanceId})")]
    public struct FormKey : IComparable<FormKey>, IEquatable<FormKey>, IComparable
    {
        /// <summary>
        /// This Null key differs from default(FormKey), which has a null name and instance 0, so
        /// the two are not equal.
        /// </summary>
        public static readonly FormKey Null = new FormKey(string.Empty, Int32.MinValue);
        private readonly string _name;
        private readonly int _instanceId;

        /// <summary>
        /// The greedy ".+" followed by "__", digits and ".vts" takes the last such suffix; for
        /// example "Abc__07.vts" captures "07". The pattern is not anchored at the end, and it
        /// ignores case.
        /// </summary>
        public static readonly Regex InstanceRegEx = new Regex(@".+(__)(\d+)(\.vts)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        public FormKey(string name, int instanceId)
        {
            _name = name;
            _instanceId = instanceId;
        }

        public string Name
        {
            get { return _name; }
        }

        public int InstanceId
        {
            get { return _instanceId; }
        }

        public int CompareTo(FormKey other)
        {
            // Keys are ordered by name first, using String.Compare with ignoreCase true, and then
            // by instance number.
            int result = String.Compare(_name, other._name, true);
            // ReSharper disable once ConvertIfStatementToReturnStatement
            if (result == 0)
                return _instanceId.CompareTo(other._instanceId);
            return result;
        }

        public bool Equals(FormKey other)
        {
            // Names are compared ordinally without regard to case, so ("abc", 2) equals ("ABC",
            // 2). GetHashCode uses the same comparer to stay consistent with this.
            return string.Equals(_name, other._name, StringComparison.OrdinalIgnoreCase) && other._instanceId == _instanceId;
        }

        public override string ToString()
        {
            return "FormKey(Name:{0}, InstanceId:{1})".FormatWith(_name, _instanceId);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            // Only a boxed FormKey can be equal; an object of any other type returns false.
            if (obj.GetType() != typeof(FormKey))
                return false;
            return Equals((FormKey)obj);
        }

        [ReviewDesign("Runtime/Apps: Remove this once formulas are altered to understand formKey and the vestiges of TableName are removed.")]
        public string TableName
        {
            get
            {
                // For example, ("Abc", 1) gives "Abc.VTS", ("_Abc", 1) gives "$TAXFORM.VTS" and
                // ("Abc", 3) gives "Abc__03.VTS". D2 pads to at least two digits, so instance 123
                // gives "Abc__123.VTS".
                if (InstanceId == 1)
                {
                    if (!Name.StartsWith("_"))
                        return string.Concat(Name, ".VTS");
                    return "$TAXFORM.VTS";
                }
                return string.Format("{0}__{1:D2}.VTS", Name, InstanceId);
            }
        }

        public bool IsSignatureForm
        {
            // A key counts as a signature form only for instance 1 with a name starting with "_"
            // or "$".
            get { return InstanceId == 1 && (Name.StartsWith("_") || Name.StartsWith("$")); }
        }

        public static FormKey Create(string name, int instance)
        {
            return new FormKey(name, instance);
        }

        public static FormKey Parse(string masterName, string tableName)
        {
            
            // The instance defaults to 1 when the table name has no "__<digits>.vts" suffix. The
            // match ignores case, so a name ending in ".VTS" matches as well as one ending in
            // ".vts".
            int instance = 1;
            Match subForm = InstanceRegEx.Match(tableName);
            // Either a failed match or an empty digit capture leaves the instance at 1. A digit
            // run too large for an int makes Int32.Parse throw OverflowException.
            if (subForm.Groups.Count > 2)
            {
                Group id = subForm.Groups[2];
                if (id.Captures.Count > 0)
                {
                    string captureText = id.Captures[0].Value;
                    instance = Int32.Parse(captureText);
                }
            }
            // string.Replace is case-sensitive, so only ".VTS" in upper case is removed, wherever
            // it appears: "Abc.VTS" becomes "Abc", while "Abc.vts" is left unchanged.
            return new FormKey(masterName.Replace(".VTS", String.Empty), instance);
        }

        public int CompareTo(object obj)
        {
            // Any non-FormKey argument throws. A null argument fails inside the message
            // expression, on obj.GetType().
            if (!(obj is FormKey))
            {
                throw new Exception("Attempt to compare {0} against a FormKey".FormatWith(obj.GetType().Name));
            }
            return CompareTo((FormKey)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The case-insensitive name hash is multiplied by 397 and XORed with the instance.
                // Overflow wraps because of unchecked, and a null name contributes 0.
                return ((_name != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(_name) : 0) * 397) ^ _instanceId;
            }
        }

        public static bool operator ==(FormKey left, FormKey right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(FormKey left, FormKey right)
        {
            return !left.Equals(right);
        }
    }
}
