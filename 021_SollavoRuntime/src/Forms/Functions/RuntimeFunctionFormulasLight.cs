/*
 * Implements spreadsheet functions as generic IRuntimeFunction classes, each tagged with a
 * FunctionMetadata number. Every class follows the same shape. Call checks the argument count,
 * logs an error and returns an invalid-value error when the count is out of range, and otherwise
 * hands the arguments to Implementation. Implementation resolves the arguments through the context
 * and builds the result with RuntimeValueProxy. SUMPRODUCT and SUMSQ accumulate cells and scalars
 * into a running double. TAN and TANH map NaN or infinite results to an invalid-number error, and
 * UnaryPlus passes its argument through. The remaining lookup and reference functions return an
 * error value paired with a message text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Matrix;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Values;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
	/// <summary>
	/// Multiplies ranges cell by cell and adds the products; every argument must be a range
	/// reference, and all ranges must have the same shape.
	/// </summary>
	[FunctionMetadata(228)]
	public class RuntimeFunctionSumproduct<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			// Accepts 1 to 30 arguments; any other count is rejected here, before any range is
			// resolved.
			if (numberOfArguments < 1 || numberOfArguments > 30)
			{
				context.LogError($"wrong number of arguments to function SUMPRODUCT");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}
			return Implementation(context, numberOfArguments, arguments);
		}

		/// <summary>
		/// Wraps a lazy per-cell conversion to double in a Result that is always Success, so this
		/// step never fails the pipeline and conversion only runs when Transpose enumerates the
		/// cells in Implementation.
		/// </summary>
		private static Result<IEnumerable<double>> ResolveAndConvertToDouble(IRuntimeFunctionContext<TValue> context, IEnumerable<TValue> values)
			=> Result.Success(values.Select(cv => context.ResolveAndConvertToDouble(cv, 0.0)));

		/// <summary>
		/// Passes the value through as Success only if the proxy reports it as an enumerable
		/// reference; a scalar argument becomes a Failure, which makes the later ToResult fail.
		/// </summary>
		private static Result<TValue> IsEnumerable(IRuntimeFunctionContext<TValue> context, TValue value)
		{
			if (!RuntimeValueProxy<TValue>.Proxy.IsEnumerableReference(value))
			{
				return Result.Failure<TValue>("TValue is not an Enumerable Range");
			}
			return Result.Success(value);
		}

		/// <summary>
		/// Returns true only when every argument resolves to a matrix range reference and all
		/// ranges share one (NumCols, NumRows) pair; a single failed extraction yields false.
		/// </summary>
		private static bool VerifyRangesAreSameSize(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			// Maps each position 0..numberOfArguments-1 to its index, so
			// ExtractMatrixRangeReferenceArgument can be asked about that one argument.
			var ranges = arguments.Take(numberOfArguments)
				.Select((cv, i) => i)
				.Select<int, Result<MatrixRange>>(index =>
				{
					// A fresh flag per argument, so one failed extraction marks only its own
					// Result as a failure.
					bool got_error = false;
					var reference = context.ExtractMatrixRangeReferenceArgument(numberOfArguments, arguments, index, ref got_error);
					if (got_error)
					{
						return Result.Failure<MatrixRange>("Unable to resolve to an IMatrixRangeReference.");
					}
					return Result.Success(reference.Range);
				})
				.ToResult();
			if (!ranges)
			{
				return false;
			}
			// Compares shape, not address or cell count. Two 3x1 ranges give one distinct pair and
			// pass, while a 3x1 and a 1x3 give two pairs and fail, even though both hold three
			// cells.
			return ranges.Value.Select(mr => new { mr.NumCols, mr.NumRows }).Distinct().Count() == 1;
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			double sum = 0.0;
			bool got_error = false;
			// The shape check runs first, so mismatched or non-reference arguments return
			// InvalidValue before any cell is read.
			if (!VerifyRangesAreSameSize(context, numberOfArguments, arguments))
			{
				return RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidValue);
			}

			// Each argument becomes a Result holding its cells as doubles; ToResult collapses the
			// sequence, so one non-enumerable argument turns the whole set into a failure.
			var values = arguments.Take(numberOfArguments)
				.Select(range => IsEnumerable(context, range))
				.Select((TValue cv) => context.ResolveToEnumerable(cv))
				.Select((IEnumerable<TValue> rangeCalcValue) => ResolveAndConvertToDouble(context, rangeCalcValue))
				.ToResult();
			if (!values)
			{
				got_error = true;
			}
			if (!got_error)
			{
				// Transpose turns per-range sequences into per-position groups. For {1,2,3} and
				// {4,5,6} the groups are (1,4), (2,5) and (3,6), whose products 4, 10 and 18 add
				// up to 32.
				var transposed = values.Value.Transpose();
				sum = transposed.Aggregate(0.0, (isum, tomultiply) => isum + tomultiply.Product());
			}
			if (got_error)
			{
				return RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidValue);
			}
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(sum);
		}
	}

	/// <summary>
	/// Adds the squares of all numbers, using scalars directly and expanding enumerable references
	/// cell by cell. For a range {1,2} and the scalar 3 the result is 1+4+9 = 14.
	/// </summary>
	[FunctionMetadata(321)]
	public class RuntimeFunctionSumsq<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			if (numberOfArguments < 1 || numberOfArguments > 30)
			{
				context.LogError($"wrong number of arguments to function SUMSQ");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}
			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			double sum = 0.0;
			// One flag is shared by every resolution and conversion. The loop keeps summing after
			// a failure and the flag is tested once at the end, so any single bad value makes the
			// whole result InvalidValue.
			bool got_error = false;
			foreach (var argument in arguments.Take(numberOfArguments))
			{
				if (RuntimeValueProxy<TValue>.Proxy.IsEnumerableReference(argument))
				{
					foreach (var value in context.ResolveToEnumerable(argument, ref got_error))
					{
						var number = context.ResolveAndConvertToDouble(value, ref got_error);
						sum += number * number;
					}
					// Skips the scalar path, so the reference itself is not also converted and
					// squared.
					continue;
				}
				var single = context.ResolveAndConvertToDouble(argument, ref got_error);
				sum += single * single;
			}
			if (got_error)
			{
				return RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidValue);
			}
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(sum);
		}
	}

	[FunctionMetadata(219)]
	public class RuntimeFunctionAddress<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			if (numberOfArguments < 2 || numberOfArguments > 5)
			{
				context.LogError($"wrong number of arguments to function ADDRESS");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}
			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
			=> RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
				ValueProxy<TValue>.Proxy.CreateValue("ADDRESS not implemented")));
	}

	[FunctionMetadata(100)]
	public class RuntimeFunctionChoose<TValue> : IRuntimeFunction<TValue>
	where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			if (numberOfArguments < 2 || numberOfArguments > 30)
			{
				context.LogError($"wrong number of arguments to function CHOOSE");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}
			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
			=> RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
				ValueProxy<TValue>.Proxy.CreateValue("CHOOSE not implemented")));
	}

	[FunctionMetadata(9)]
	public class RuntimeFunctionColumn<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			// Only more than one argument is rejected, so a call with no arguments also reaches
			// Implementation.
			if (numberOfArguments > 1)
			{
				context.LogError($"wrong number of arguments to function COLUMN");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}
			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
			=> RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
				ValueProxy<TValue>.Proxy.CreateValue("COLUMN not implemented")));
	}

	[FunctionMetadata(77)]
	public class RuntimeFunctionColumns<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			if (numberOfArguments != 1)
			{
				context.LogError($"wrong number of arguments to function COLUMNS");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}
			// Exactly one argument is guaranteed at this point, so indexing arguments[0] is in
			// range.
			return Implementation(context, arguments[0]);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue range)
			=> RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
				ValueProxy<TValue>.Proxy.CreateValue("COLUMNS not implemented")));
	}

	[FunctionMetadata(101)]
	public class RuntimeFunctionHlookup<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			if (numberOfArguments < 3 || numberOfArguments > 4)
			{
				context.LogError($"wrong number of arguments to function HLOOKUP");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}
			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
			=> RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
				ValueProxy<TValue>.Proxy.CreateValue("HLOOKUP not implemented")));
	}

	[FunctionMetadata(29)]
	public class RuntimeFunctionIndex<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			if (numberOfArguments < 1 || numberOfArguments > 4)
			{
				context.LogError($"wrong number of arguments to function INDEX");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}
			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
			=> RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
				ValueProxy<TValue>.Proxy.CreateValue("INDEX not implemented")));

	}

	[FunctionMetadata(148)]
	public class RuntimeFunctionIndirect<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			if (numberOfArguments < 1 || numberOfArguments > 2)
			{
				context.LogError($"wrong number of arguments to function INDIRECT");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}
			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
			=> RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
				ValueProxy<TValue>.Proxy.CreateValue("INDIRECT not implemented")));

	}

	[FunctionMetadata(28)]
	public class RuntimeFunctionLookup<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			if (numberOfArguments < 2 || numberOfArguments > 3)
			{
				context.LogError($"wrong number of arguments to function LOOKUP");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}
			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
			=> RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
				ValueProxy<TValue>.Proxy.CreateValue("LOOKUP not implemented")));

	}

	[FunctionMetadata(64)]
	public class RuntimeFunctionMatch<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			if (numberOfArguments < 2 || numberOfArguments > 3)
			{
				context.LogError($"wrong number of arguments to function MATCH");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}
			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
			=> RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
				ValueProxy<TValue>.Proxy.CreateValue("MATCH not implemented")));

	}

	/// <summary>
	/// Returns its single argument unchanged, without resolving or converting it.
	/// </summary>
	[FunctionMetadata(1016)]
	public class RuntimeFunctionUnaryplus<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			if (numberOfArguments != 1)
			{
				context.LogError($"wrong number of arguments to function UnaryPlus");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}
			return Implementation(context, arguments[0]);
		}
		public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue Arg) => Arg;
	}

	[FunctionMetadata(17)]
	public class RuntimeFunctionTan<TValue> : IRuntimeFunction<TValue>
	where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			// A wrong argument count only sets the flag instead of returning. Conversion of the
			// first argument still runs when one exists, and the flag then forces InvalidValue.
			bool got_error = false;
			if (numberOfArguments != 1)
			{
				context.LogError($"wrong number of arguments to function TAN");
				got_error = true;
			}

			// The guard avoids indexing an empty list when no arguments were given.
			double number = (numberOfArguments > 0) ? context.ResolveAndConvertToDouble(arguments[0], ref got_error) : 0.0;

			if (got_error) { return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue; }

			return Implementation(context, number);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argnumber)
		{
			var d = Math.Tan(argnumber);
			// Math.Tan returns NaN for NaN or infinite input; that case is reported as
			// InvalidNumber, which is kept distinct from the InvalidValue used for bad arguments.
			if (double.IsNaN(d) || double.IsInfinity(d))
			{
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidNumber;
			}
			return context.CreateValue(d);
		}
	}
	[FunctionMetadata(231)]
	public class RuntimeFunctionTanh<TValue> : IRuntimeFunction<TValue>
	where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			// Same flow as TAN: either a wrong count or a failed conversion leads to InvalidValue.
			bool got_error = false;
			if (numberOfArguments != 1)
			{
				context.LogError($"wrong number of arguments to function TANH");
				got_error = true;
			}

			double number = (numberOfArguments > 0) ? context.ResolveAndConvertToDouble(arguments[0], ref got_error) : 0.0;

			if (got_error) { return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue; }

			return Implementation(context, number);
		}

		public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argnumber)
		{
			var d = Math.Tanh(argnumber);
			// Math.Tanh stays within -1..1 for every non-NaN input, including infinities, so in
			// practice this catches only a NaN that came through conversion.
			if (double.IsNaN(d) || double.IsInfinity(d))
			{
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidNumber;
			}

			return context.CreateValue(d);
		}
	}
}
