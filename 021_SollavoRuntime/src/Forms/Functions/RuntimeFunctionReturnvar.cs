/*
 * Runs the RETURNVAR function. Call converts its one argument to a string through the context,
 * then passes it to Implementation. A wrong count or a failed conversion returns the invalid-value
 * error. Implementation returns an enhanced value that pairs RuntimeErrorNotImplemented with a
 * message.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Reference;
using System.Collections.Generic;
using Sollavo.Runtime.Functions.Model; using Sollavo.Runtime.Values; using Sollavo.Runtime.Values.Proxy; using Sollavo.Runtime.CalculationModel; 
namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(523)]
	public class RuntimeFunctionReturnvar<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, global::System.Collections.Generic.IList<TValue> arguments)
		{
			// A wrong count only sets the flag, so the conversion below can still run. The flag is
			// checked once, after the conversion.
			var hasError = false;
			if (numberOfArguments != 1)
			{
				context.LogError("wrong number of arguments to function RETURNVAR");
				hasError = true;
			}

			// The ternary avoids indexing an empty list. With zero arguments argName stays null,
			// and the error check below returns before that null reaches Implementation.
			string argName = numberOfArguments > 0 ? context.ResolveAndConvertToString(arguments[0], ref hasError) : default(string);

			// This check catches both a count error and a conversion failure. For RETURNVAR(a, b),
			// a is converted first and then the invalid-value error is returned here.
			if (hasError)
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;

			return Implementation(context, argName);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, string argName)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(Sollavo.Core.Values.Proxy.EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("RETURNVAR not implemented")));
		}
	}
}
