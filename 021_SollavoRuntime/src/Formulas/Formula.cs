/*
 * Drives a formula from text to value in three stages. Parse turns text into an engine-independent
 * IFormula, and CreateRuntimeFormula converts that into an IRuntimeFormula for one calculation
 * engine. EvaluateRuntimeFormula then runs it to a single resolved value. ParseAndEvaluate chains
 * the stages, using the same context for parsing and evaluation and its UniformId for the runtime
 * formula.
 */
using System;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Formulas.Active;
using Sollavo.Runtime.Formulas.Active.Evaluation;
using Sollavo.Runtime.Formulas.Static;
using Sollavo.Runtime.Formulas.Static.Implementation;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Parser;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Formulas
{
	public static class Formula
	{
		public static IFormula<TValue> Parse<TValue>(string formula, IParsingHost parsingHost, INavigableByUniformId parsingContext)
			where TValue : class
		{
			// Create AST node tree (independent of calc engine)
			var astNode = parsingHost.AstParser.Parse(formula);
			// A null AST means the host parser rejected the text, and it gives a null formula
			// rather than an exception.
			if (astNode != null)
			{
				// Collect all precedent references and functions
				var basicFormula = new BasicFormula<TValue>();
				// Fills basicFormula in place from the AST, which is why the same instance is
				// returned afterwards.
				Sollavo.Runtime.Parser.Parser.Parse(parsingHost, parsingContext, basicFormula, astNode, false);
				return basicFormula;
			}
			return null;
		}

		public static IRuntimeFormula<TValue> CreateRuntimeFormula<TValue>(IUniformId context, IFormula<TValue> basicFormula, IRuntimeFunctionLibrary<TValue> functionLibrary, IReferenceCreator referenceCreator)
			where TValue : class
		{
			// The builder visits the formula through Accept and collects the result in its Formula
			// property, so that property is read only after Accept returns.
			var calcContextFormulaConverter = new CalcContextFormulaBuilder<TValue>(referenceCreator, context, functionLibrary);

			// The formula parser/cache is agnostic, but the runtime formula will depend
			// upon a concrete calculation engine
			basicFormula.Accept(calcContextFormulaConverter);
			return calcContextFormulaConverter.Formula;
		}

		public static TValue EvaluateRuntimeFormula<TValue>(IRuntimeFormula<TValue> runtimeFormula, IReferenceValueResolver<TValue> referenceValueResolver, INavigableByUniformId context)
			where TValue : class
		{
			var evaluator = new FormulaEvaluator<TValue>(referenceValueResolver);
			// The empty value is passed in as the starting value, and the computed value comes
			// back through valueToResolve.
			TValue value = ValueProxy<TValue>.EmptyValue, valueToResolve;
			switch (evaluator.Evaluate(context, runtimeFormula, value, out valueToResolve))
			{
				case FormulaEvaluationResult.ValueChanged:
				case FormulaEvaluationResult.ValueUnchanged:
				case FormulaEvaluationResult.ValueUncompared:
					// If the proxy wraps an iterator or other sophisticated propagating reference the value may need resolved
					valueToResolve = evaluator.DeepResolveToValue(valueToResolve);
					return valueToResolve;
				case FormulaEvaluationResult.NoValueReturned:
					throw new InvalidOperationException("No value left on the stack after formula evaluation");
			}
			// Any result code not handled above is treated as out of range.
			throw new ArgumentOutOfRangeException();
		}

		public static TValue ParseAndEvaluate<TValue>(string formula, IParsingHost parsingHost, IRuntimeFunctionLibrary<TValue> runtimefunctionLibrary, IReferenceCreator runtimeReferenceCreator, IReferenceValueResolver<TValue> runtimeReferenceResolver, INavigableByUniformId parseAndEvaluateContext)
			where TValue : class
		{
			var parsedFormula = Parse<TValue>(formula, parsingHost, parseAndEvaluateContext);
			// A parse failure returns the parse-error value instead of throwing, while a formula
			// that leaves no value still throws during evaluation.
			if (parsedFormula == null) return RuntimeValueProxy<TValue>.RuntimeErrorParseError;
			var runtimeFormulaInterface = CreateRuntimeFormula(parseAndEvaluateContext.UniformId, parsedFormula, runtimefunctionLibrary, runtimeReferenceCreator);
			return EvaluateRuntimeFormula(runtimeFormulaInterface, runtimeReferenceResolver, parseAndEvaluateContext);
		}
	}
}
