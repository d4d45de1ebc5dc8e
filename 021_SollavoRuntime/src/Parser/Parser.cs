/*
 * Turns formula and reference text into builder steps: the host's AstParser yields an AST, which
 * is walked so each function's arguments are emitted before the function. The steps are counted
 * first so the builder can Reserve them, and FinishFormula is called after the last one. Lambda
 * forms and TypeCode are special functions; a lambda body is compiled into its own builder while
 * its parameter names are pushed on the host. A call to a name the function library does not know
 * becomes a name reference plus a call to CallLambda.
 */
using System;
using System.Linq;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Forms.Parser;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Formulas.Static;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Parser {
	public static class Parser {
		/// <summary>
		/// Returns false with result null when the text does not parse, or parses to anything other
		/// than a single reference node, such as a function call.
		/// </summary>
		public static bool ParseReference(this IParsingHost parsingHost, INavigableByUniformId context, string reference, bool forcePortable, out IReference result) {
			var node = parsingHost.AstParser.Parse(reference);
			if (node == null) {
				result = null;
				return false;
			}
			if (node.NodeType != AstNodeType.Reference) {
				result = null;
				return false;
			}

			result = parsingHost.CreateReference(context, node.ReferenceValue, forcePortable);
			return true;
		}

		/// <summary>
		/// Always compiles with forcePortable set to true, and returns false only when the AST
		/// parser gives back null.
		/// </summary>
		public static bool Parse<TValue>(this IParsingHost parsingHost, INavigableByUniformId context, IFormulaBuilder<TValue> builder, string formula) where TValue : class {
			var ast = parsingHost.AstParser.Parse(formula);
			if (ast == null) {
				return false;
			}
			Parse(parsingHost, context, builder, ast, true);
			return true;
		}

		public static void Parse<TValue>(IParsingHost parsingHost, INavigableByUniformId context, IFormulaBuilder<TValue> builder, IAstNode astTree, bool forcePortable) where TValue : class {
			// A null tree still yields a finished, empty formula.
			if (astTree == null) {
				builder.Reserve(0);
				builder.FinishFormula();
				return;
			}

			// The reserved count must match the steps WalkNodes emits: a known F with arguments a
			// and b counts 3 and emits a, b, F; an unknown G with argument a counts 2 plus 1 and
			// emits the name reference, a, and CallLambda.
			var count = CountComponents(astTree) + CountUnknownFunctions(parsingHost, astTree);
			builder.Reserve(count);

			WalkNodes(parsingHost, context, builder, astTree, forcePortable);

			builder.FinishFormula();
		}
		private static void WalkNodes<TValue>(IParsingHost parsingHost, INavigableByUniformId context, IFormulaBuilder<TValue> builder, IAstNode astTree, bool forcePortable) where TValue : class {
			// Arguments are emitted before the function that consumes them. List nodes and any
			// other node types throw ArgumentOutOfRangeException.
			switch (astTree.NodeType) {
				case AstNodeType.Constant:
					if (astTree.ConstantValue.Value.IsAppDefinedValue) {
						var customValue = astTree.ConstantValue.Value.AsAppDefinedValue;
						// An app-defined constant with AppTypeNum -100 has its string read by
						// ParseErrorCode, which builds an error value in place of the raw
						// conversion below.
						if (customValue.AppTypeNum == -100) {
							builder.AddConstant(ParseErrorCode<TValue>(customValue.Value.AsString));
							return;
						}
					}

					builder.AddConstant(astTree.ConstantValue.Value.ToRawValue<TValue>());

					break;

				case AstNodeType.Reference:
					builder.AddReference(parsingHost.CreateReference(context, astTree.ReferenceValue, forcePortable));
					break;

				case AstNodeType.Function:
					if (!ProcessSpecialFunction(ref astTree, parsingHost, context, builder, forcePortable)) {

						var funcId = parsingHost.FunctionLibrary.GetFunctionId(astTree.FunctionName, false);

						// The name reference is added first and the arguments after it, so
						// CallLambda is added with Children.Count + 1 arguments and the name comes
						// first.
						if (funcId == null) {
							// Need to find a function that takes reference as argument and determines function in runtime.
							builder.AddReference(parsingHost.CreateReference(context, new AstSimpleNameReference { Name = astTree.FunctionName }, forcePortable));
							foreach (var child in astTree.Children) {
								WalkNodes(parsingHost, context, builder, child, forcePortable);
							}

							var callLambda = parsingHost.FunctionLibrary.GetFunctionId("CallLambda", true);
							builder.AddFunction(callLambda, astTree.Children.Count + 1);
						} else {

							foreach (var child in astTree.Children) {
								WalkNodes(parsingHost, context, builder, child, forcePortable);
							}

							builder.AddFunction(funcId, astTree.Children.Count);
						}
					}
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		#region Special Functions.
		// Named with : so they don't conflict with table names.
		private static TValue ParseErrorCode<TValue>(string errorCode) where TValue: class {
			// Upper-casing makes the match case-insensitive, so "#div/0!" maps like "#DIV/0!"; any
			// other text throws ArgumentOutOfRangeException.
			switch (errorCode.ToUpperInvariant()) {
				case "#NAME!":
					return RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidName);
				case "#REF!":
					return RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidReference);
				case "#VALUE!":
					return RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidValue);
				case "#NULL!":
					return RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.Null);
				case "#DIV/0!":
					return RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.DivideByZero);
				case "#NUM!":
					return RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidNumber);
				case "#NAN!":
					return RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.NaN);
				case "#NOTIMPLEMENTED!":
					return RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.NotImplemented);
				case "#PARSEERROR":
					return RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.ParseError);
				default:
					throw new ArgumentOutOfRangeException("errorCode");
			}
		}
		private static bool ProcessSpecialFunction<TValue>(ref IAstNode astTree, IParsingHost parsingHost, INavigableByUniformId context, IFormulaBuilder<TValue> builder, bool forcePortable) where TValue : class {

			// The name must match exactly, including case; returning false sends the node on to
			// ordinary function handling in WalkNodes.
			switch (astTree.FunctionName) {
				case "Lambda:Implicit":
					return ProcessImplicitLambda(ref astTree, parsingHost, context, builder, forcePortable);

				case "Lambda:Explicit":
					return ProcessExplicitLambda(ref astTree, parsingHost, context, builder, forcePortable);

				case "Lambda:Match":
					return ProcessMatchLambda(ref astTree, parsingHost, context, builder, forcePortable);

				case "TypeCode":
					return ProcessTypeCode(ref astTree, parsingHost, context, builder, forcePortable);
			}

			return false;
		}

		private static bool ProcessTypeCode<TValue>(ref IAstNode astTree, IParsingHost parsingHost, INavigableByUniformId context, IFormulaBuilder<TValue> builder, bool forcePortable) where TValue : class {
			// Emits only the first child's constant and visits no other child; a first child that
			// is not a constant makes ConstantValue throw.
			builder.AddConstant(astTree.Children[0].ConstantValue.Value.ToRawValue<TValue>());
			return true;
		}

		private static bool ProcessMatchLambda<TValue>(ref IAstNode astTree, IParsingHost parsingHost, INavigableByUniformId context, IFormulaBuilder<TValue> builder, bool forcePortable) where TValue : class {
			// Takes one parameter name from the first child and compiles the second child into the
			// lambda's own builder; the finished lambda then enters the outer formula as a single
			// constant.
			var name1 = astTree.Children[0].ConstantValue.Value.AsString;
			var argNames1 = new string[] {name1};
			var lambda = new RuntimeLambda<TValue>(argNames1) {IsMatchLambda = true};
			// Pushing before Parse and popping after it keeps the parameter name in scope only
			// while the body is compiled.
			parsingHost.PushLambdaContext(argNames1.ToList());
			Parse(parsingHost, context, lambda.GetBuilder(), astTree.Children[1], forcePortable);
			parsingHost.PopLambdaContext();
			builder.AddConstant(RuntimeValueProxy<TValue>.Proxy.CreateValue(lambda));
			return true;
		}

		private static bool ProcessExplicitLambda<TValue>(ref IAstNode astTree, IParsingHost parsingHost, INavigableByUniformId context, IFormulaBuilder<TValue> builder, bool forcePortable) where TValue : class {
			// The first child's children are the parameter names, each a constant node; this lazy
			// sequence is enumerated twice, once by ToArray and once by ToList.
			var argNames = astTree.Children[0].Children.Select(a => a.ConstantValue.Value.AsString);
			var lambda = new RuntimeLambda<TValue>(argNames.ToArray());
			parsingHost.PushLambdaContext(argNames.ToList());
			Parse(parsingHost, context, lambda.GetBuilder(), astTree.Children[1], forcePortable);
			parsingHost.PopLambdaContext();
			builder.AddConstant(RuntimeValueProxy<TValue>.Proxy.CreateValue(lambda));
			return true;
		}

		private static bool ProcessImplicitLambda<TValue>(ref IAstNode astTree, IParsingHost parsingHost, INavigableByUniformId context, IFormulaBuilder<TValue> builder, bool forcePortable) where TValue : class {
			// One implicit parameter named "_", with the body in the first child rather than the
			// second.
			var argNames = new string[] {"_"};
			var lambda = new RuntimeLambda<TValue>(argNames);
			parsingHost.PushLambdaContext(argNames.ToList());
			Parse(parsingHost, context, lambda.GetBuilder(), astTree.Children[0], forcePortable);
			parsingHost.PopLambdaContext();
			builder.AddConstant(RuntimeValueProxy<TValue>.Proxy.CreateValue(lambda));
			return true;
		}

		#endregion
		private static int CountComponents(IAstNode node) {
			// Counts one step per node. Constants and references stop here; a lambda counts 2
			// without descending, because its body goes to its own builder. TypeCode is counted
			// like an ordinary call: 1 plus its children.
			var n = 1;

			switch (node.NodeType) {
				case AstNodeType.Function:
					if (CountSpecialFunction(node, ref n)) {
						return n;
					}
					n += node.Children.Sum(child => CountComponents(child));
					break;

				case AstNodeType.Constant:
				case AstNodeType.Reference:
					return n;

				default:
					throw new ArgumentOutOfRangeException();
			}

			return n;
		}

		/// <summary>
		/// A call of a name the library does not know emits one step more: the name's reference.
		/// </summary>
		private static int CountUnknownFunctions(IParsingHost parsingHost, IAstNode node) {
			// Non-function nodes add nothing, and the special forms return 0 without descending,
			// since a lambda body is counted by its own Parse call.
			if (node.NodeType != AstNodeType.Function) {
				return 0;
			}
			switch (node.FunctionName) {
				case "Lambda:Explicit":
				case "Lambda:Implicit":
				case "Lambda:Match":
				case "TypeCode":
					return 0;
			}
			var n = parsingHost.FunctionLibrary.GetFunctionId(node.FunctionName, false) == null ? 1 : 0;
			return n + node.Children.Sum(child => CountUnknownFunctions(parsingHost, child));
		}

		private static bool CountSpecialFunction(IAstNode node, ref int numNodes) {
			// TypeCode is absent here, so CountComponents counts it like an ordinary function.
			switch (node.FunctionName) {
				case "Lambda:Explicit":
				case "Lambda:Implicit":
				case "Lambda:Match":
					numNodes++; // Because we need to show that we need a UniformId
					return true;
			}
			return false;
		}
	}
}
