using System;
using System.Collections.Generic;

using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Values
{
	/// <summary>
	///		Visitor interface for the scalar variant value class alternates.
	/// </summary>
	/// <remarks>
	///		Note that "context" is to be provided unevaluated into value types;
	///		if their evaluation is possible then the client code should
	///		evaluate the context into a value.
	/// </remarks>
	public interface IRuntimeVariantVisitor<in TContext, out TResult>
	{
		/// <summary>
		/// Receives variant kinds that have no scalar payload.
		/// </summary>
		TResult VisitSpecial(TContext context, VariantTypeNum specialType);
		TResult Visit(TContext context, Double value);
		TResult Visit(TContext context, Int32 value);
		TResult Visit(TContext context, String value);
		TResult Visit(TContext context, Boolean value);
		TResult Visit(TContext context, Guid value);
		TResult Visit(TContext context, DateTime value);
		TResult Visit(TContext context, EnhancedValue<RuntimeValue> value);
		TResult Visit(TContext context, AppDefinedValue<RuntimeValue> value);
		/// <summary>
		/// Lists and arrays arrive as a sequence of values, which may hold nested lists.
		/// </summary>
		TResult Visit(TContext context, IEnumerable<RuntimeValue> valueList);
		TResult Visit(TContext context, Byte[] value);
		TResult Visit(TContext context, Decimal value);
		TResult Visit(TContext context, CalcValueError value);
		/// <summary>
		/// References are passed unresolved; resolving them is the visitor's task.
		/// </summary>
		TResult Visit(TContext context, IReference value);
		TResult Visit(TContext context, RuntimeLambda<RuntimeValue> value);
	}
}
