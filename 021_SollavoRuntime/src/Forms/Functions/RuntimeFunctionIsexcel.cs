/*
 * Runs the ISEXCEL function. Call accepts zero or one argument and hands the list with its count
 * to Implementation. Implementation returns an enhanced value that pairs
 * RuntimeErrorNotImplemented with a message naming the function.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Reference;
using System.Collections.Generic;
using Sollavo.Runtime.Functions.Model; using Sollavo.Runtime.Values; using Sollavo.Runtime.CalculationModel; using Sollavo.Core; 
namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(452)]
	public class RuntimeFunctionIsexcel<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			// Only counts above one are rejected here. Zero arguments pass, so Implementation must
			// not assume that arguments[0] exists.
			if (numberOfArguments > 1)
			{
				context.LogError("wrong number of arguments to function ISEXCEL");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			// EnhancedValue.Create joins the RuntimeErrorNotImplemented error with a text value
			// made through ValueProxy. The runtime proxy then converts the pair into the TValue
			// that is returned.
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("ISEXCEL not implemented")));
		}
	}
}
