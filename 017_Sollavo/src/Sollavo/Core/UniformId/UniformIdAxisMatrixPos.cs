/*
 * Axis whose segment values are MatrixPos positions, stored in the raw variant as text, parsed
 * back on reading, and never relative.
 */
using Sollavo.Core.Matrix;
using Sollavo.Core.Values.Proxy;
using System.Text;

namespace Sollavo.Core.UniformId
{
    public class UniformIdAxisMatrixPos : UniformIdAxis
    {
        public UniformIdAxisMatrixPos(int id, string axisName, string keyName) : base(id, axisName, keyName)
        {
        }

        public override TValue ToRawVariant<TValue>(object value)
        {
            MatrixPos matrixPos = (MatrixPos)value;
            // The raw form is MatrixPos.ToString, which FromRawVariant reads back through
            // MatrixPos.Parse, so the two must stay in step.
            return ValueProxy<TValue>.Proxy.CreateValue(matrixPos.ToString());
        }

        public override object FromRawVariant<TValue>(TValue value)
        {
            string s = ValueProxy<TValue>.Proxy.ActualValue<string>(value);
            return MatrixPos.Parse(s);
        }

        public override void ValueString(object value, StringBuilder dest)
        {
            dest.Append(((MatrixPos)value).ToString(false, false));
        }

        public override bool IsRelative
        {
            get { return false; }
        }
    }
}
