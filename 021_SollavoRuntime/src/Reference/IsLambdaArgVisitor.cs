/*
 * Sets the inherited Data flag to true when a visited value is a simple reference on the argument
 * axis. Any other value leaves Data as it was, so a deep walk reports whether any such reference
 * appeared.
 */
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Values;

namespace Sollavo.Runtime.Reference
{
    public class IsLambdaArgVisitor<TValue> :RuntimeValueVisitorWithData<UnusedType,TValue, bool> 
        where TValue : class
    {
        public override UnusedType Visit(UnusedType context, IReference value)
        {
            if (value.ReferenceType == ReferenceType.Simple)
            {
                var axis = value.ReferenceUniformId.Segment.Axis;
                if (axis == UniformId.ArgumentUniformIdAxis)
                    Data = true;
            }
            return default(UnusedType);
        }
    }
}
