using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.DataModel.Serialization;

namespace Sollavo.Core.UniformId {

    /// <summary>
    /// A base class which captures the behavior of UniformId segment Axis objects.  Used along with
    /// IUniformIdSegment objects to describe semantic meanings of path elements.
    /// </summary>
    [DebuggerDisplay("UniformIdAxis = {AxisName}")]
    public abstract class UniformIdAxis : IEquatable<UniformIdAxis> {
        #region Axis Id constants

        /// <summary>
        /// Id 0 marks an invalid axis. Ids run from 0 to MaxAxisId, which is 30, so the registry
        /// holds 31 slots.
        /// </summary>
        public const Int32 InvalidAxisId = 0;
        public const Int32 SimpleRootId = 1;
        public const Int32 SimpleContainerId = 2;
        public const Int32 SimpleDataId = 3;
        public const Int32 ArgumentId = 4;

        /// <summary>
        /// This is a 1-bit value. All other reserved ids will be some multple of this number.
        /// </summary>
        public const Int32 RelativeId = 8;
        public const Int32 MaxAxisId = 0x1E;

        #endregion

        #region Axis instance registration
        /// <summary>
        /// Registry indexed by axis id, filled by the constructor. It is static and unsynchronized,
        /// so constructing axes on several threads at once can race.
        /// </summary>
        private static readonly UniformIdAxis[] _registeredAxes = new UniformIdAxis[MaxAxisId + 1];
        /// <summary>
        /// Find a UniformIdAxis given its axisId.  Returns null if it's not registered.
        /// </summary>
        /// <param name="id">The value to find the axis for.</param>
        /// <returns>The UniformIdAxis, or null</returns>
        public static UniformIdAxis FindById(Int32 id) {
            // An out-of-range id throws; an in-range id that is unregistered returns null.
            if (id < 0 || id > MaxAxisId) {
                throw new ArgumentOutOfRangeException("id");
            }
            return _registeredAxes[id];
        }
        #endregion

        #region Axis Instance

        protected UniformIdAxis(Int32 id, String axisName, String keyName) {
            if (id > MaxAxisId) {
                throw new ArgumentOutOfRangeException("id");
            }
            AxisId = id;
            AxisName = axisName;
            KeyName = keyName;
            // A negative id skips registration. Such an axis exists but FindById never returns it.
            if (id >= 0) {
                // Each id can be registered only once per process, so a second construction of the
                // same axis throws.
                if (_registeredAxes[id] != null) {
                    throw new ArgumentOutOfRangeException("id", "Axis already registered");
                }
                _registeredAxes[id] = this;
            }
        }

        public Int32 AxisId {
            get;
            private set;
        }
        public String AxisName {
            get;
            private set;
        }
        public String KeyName {
            get;
            private set;
        }

        public abstract bool IsRelative {
            get;
        }

        /// <summary>
        /// Override to provide the ability to stringize values in the derived axis classes.
        /// </summary>
        public abstract void ValueString(Object value, StringBuilder dest);
        public String ValueString(object value) {
            var sb = new StringBuilder();
            this.ValueString(value, sb);
            return sb.ToString();
        }

        #region Raw variant operations

        /// <summary>
        /// Override to support raw variant translation of values.
        /// </summary>
        public virtual TValue ToRawVariant<TValue>(object value) {
            // An axis of the forms runtime overrides the CalcValue form below instead.
            if (typeof(TValue) == typeof(CalcValue)) {
                return (TValue)(object)ToRawVariant(value);
            }
            throw new NotSupportedException("Axis {0} keeps its values as CalcValue only".FormatWith(AxisName));
        }

        /// <summary>
        /// Override to support mapping from raw variant translation into the 
        /// inner fields of the derived axis implementation.
        /// </summary>
        public virtual object FromRawVariant<TValue>(TValue value) {
            if (typeof(TValue) == typeof(CalcValue)) {
                return FromRawVariant((CalcValue)(object)value);
            }
            throw new NotSupportedException("Axis {0} keeps its values as CalcValue only".FormatWith(AxisName));
        }

        public virtual CalcValue ToRawVariant(object value) {
            return ToRawVariant<CalcValue>(value);
        }

        public virtual object FromRawVariant(CalcValue value) {
            return FromRawVariant<CalcValue>(value);
        }

        public virtual int GetValueHashCode(object value) {
            return value == null ? 0 : value.GetHashCode();
        }

        /// <summary>
        /// Writes a segment value into a value stream; ReadValueFromStream reads it back.
        /// </summary>
        public virtual void WriteValueToStream(IStreamWriter<CalcValue> writer, object value) {
            writer.Write(ToRawVariant(value));
        }

        public virtual object ReadValueFromStream(IStreamReader<CalcValue> reader) {
            return FromRawVariant(reader.ReadValue());
        }

        public virtual void WriteValue(BinaryWriter writer, object value) {
            throw new NotSupportedException("Axis {0} has no binary form".FormatWith(AxisName));
        }

        public virtual object ReadValue(BinaryReader reader) {
            throw new NotSupportedException("Axis {0} has no binary form".FormatWith(AxisName));
        }

        #endregion

        /// <summary>
        /// <p>A relative axis always Matches.</p>
        /// <p>This defines the basic + operation which returns false by default.</p>
        /// <p>This allows derived axis' to participate in the + operation, and find matches between.</p>
        /// <p>Allows the axis the ability to set shortCircuit to False, turning off comparisons
        /// across segments so that that segments are compared in full beginning at the root.</p>
        /// </summary>
        /// <param name="thisAxisValue">Null for non keyed axes</param>
        /// <param name="otherSegment">The other segment (on this axis)</param>
        /// <param name="shortCircuit">
        /// this method sets to False in the case that
        /// the other segment is found to be a match to the right of this one
        /// by one where-segment should be matched against all the rest
        /// of the preceding segments (starting at the original "left" hand segment.
        /// </param>
        public virtual bool Matches(object thisAxisValue, IUniformIdSegment otherSegment, ref bool shortCircuit) {
            // The base Matches never sets shortCircuit. A null thisAxisValue matches only a null value.
            return otherSegment.Axis.AxisId == AxisId && object.Equals(thisAxisValue, otherSegment.Value);
        }

        #endregion

        #region IEquatable & supporting overrides of GetHashCode, Equals, and operators == and !=.

        /// <summary>
        /// Comparison typically falls through to comparing AxisIds, but may be overriden to do something different
        /// for keyed axis'.
        /// </summary>
        public Int32 CompareTo(UniformIdAxis other) {
            // Orders only by AxisId. A null other throws.
            return AxisId.CompareTo(other.AxisId);
        }

        public bool Equals(UniformIdAxis other) {
            if (ReferenceEquals(null, other)) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }
            return other.AxisId == AxisId;
        }

        public override bool Equals(Object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            // The exact-type test means an instance of any derived axis never equals through
            // Equals(object). Only the typed Equals and == compare by AxisId.
            if (obj.GetType() != typeof(UniformIdAxis)) {
                return false;
            }
            return Equals((UniformIdAxis)obj);
        }

        public override int GetHashCode() {
            return AxisId;
        }

        public static bool operator ==(UniformIdAxis left, UniformIdAxis right) {
            // Resolves to object.Equals(left, right), which goes through Equals(object) and its
            // exact-type test, so == between two derived axes is true only when they are the same
            // instance.
            return Equals(left, right);
        }

        public static bool operator !=(UniformIdAxis left, UniformIdAxis right) {
            return !Equals(left, right);
        }

        #endregion

        #region Canonicalizers

        public virtual void ToREST(object segmentValue, StringBuilder dest) {
            dest.Append(AxisName);
            dest.Append('(');
            ValueString(segmentValue, dest);
            dest.Append(')');
        }

        public virtual void ToXPath(object segmentValue, StringBuilder dest) {
            dest.Append(AxisName);
            dest.Append("[@");
            dest.Append(KeyName);
            dest.Append("=");
            ValueString(segmentValue, dest);
            dest.Append("]");
        }

        public virtual void ToCanonicalString(object segmentValue, StringBuilder dest) {
            dest.Append(AxisName);
            dest.Append('[');
            dest.Append(KeyName);
            dest.Append('=');
            ValueString(segmentValue, dest);
            dest.Append(']');
        }

        #endregion
    }

    /// <summary>
    /// Defines the behavior of UniformIdAxis instances which have no distinguishing value
    /// and so they always return an empty stringization of their segment value.
    /// </summary>
    public class UniformIdAxisNull : UniformIdAxis {
        /// <summary>
        /// Key name is empty and the value is ignored, so every string form is just AxisName.
        /// </summary>
        public UniformIdAxisNull(int id, string axisName)
            : base(id, axisName, "") {
        }
        public override TValue ToRawVariant<TValue>(object value) {
            // Always the proxy's empty value, whatever is passed in.
            return ValueProxy<TValue>.EmptyValue;
        }
        public override object FromRawVariant<TValue>(TValue value) {
            return null;
        }

        public override void ValueString(object value, StringBuilder dest) { }

        public override bool IsRelative {
            get { return false; }
        }

        public override void ToREST(object segmentValue, StringBuilder dest) {
            dest.Append(AxisName);
        }
        public override void ToXPath(object segmentValue, StringBuilder dest) {
            dest.Append(AxisName);
        }
        public override void ToCanonicalString(object segmentValue, StringBuilder dest) {
            dest.Append(AxisName);
        }
    }

    /// <summary>
    /// The axis registered under the relative axis id.
    /// </summary>
    public class RelativeUniformIdAxis : UniformIdAxisNull {
        /// <summary>
        /// Registers at RelativeId, which is 8, so only one instance can ever be created.
        /// </summary>
        public RelativeUniformIdAxis()
            : base(UniformIdAxis.RelativeId, "Relative") {
        }

        public override bool IsRelative {
            get { return true; }
        }
    }
}
