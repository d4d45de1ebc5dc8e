using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Values;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Transformation
{
	/// <summary>
	/// Isolates Runtime from the actual expression implementation.
	/// </summary>
	public interface ITransformExpression
	{
		/// <summary>
		/// The source values are passed in the order the expression expects.
		/// </summary>
		RuntimeValue Execute(params RuntimeValue[] sourceValues);
	}
}
