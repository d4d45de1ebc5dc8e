using System.Collections.Generic;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Parser
{
	public interface IParser<TInput, TOutput>
	{
		/// <summary>
		/// Parse the given formula or units formula, returning an XML formatted formula or unit.
		/// The caller passes the proper model id and reference navigator to resolve formula references.
		/// 
		/// Baseline:  test/unit/sfsparser/fullparser/FullParserTest.cs:BaselineRunner
		///
		/// API Test:  test/unit/sfsparser/fullparser/FullParserTest.cs:TestParser_Api
		/// </summary>
		/// <returns></returns>
		TOutput Parse(TInput source);
	}

	public interface IParsingHost
	{
		/// <summary>
		/// forcePortable asks for a reference that does not depend on the current context.
		/// </summary>
		IReference CreateReference(INavigableByUniformId context, AstReference astReference, bool forcePortable);
		IFunctionLibrary FunctionLibrary { get; }
		IAstParser AstParser { get; }

		/// <summary>
		/// Each push must be matched by a pop, so lambda argument names are in scope only inside
		/// the lambda body.
		/// </summary>
		void PushLambdaContext(IList<string> arguments);
		void PopLambdaContext();
	}
}
