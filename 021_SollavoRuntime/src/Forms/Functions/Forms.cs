/*
 * Defines a family of runtime functions that are generic over the engine's value type, and each
 * class carries a number in its FunctionMetadata attribute. Call checks the raw argument count
 * against a fixed range. On a mismatch it logs an error through the context and returns the
 * invalid-value error without reading any argument. On a matching count it hands off to
 * Implementation, either forwarding the whole list or unpacking fixed positions into named
 * parameters. Every Implementation here ignores its inputs and builds a new value that pairs the
 * not-implemented error with a message naming the function. The classes hold no fields, so a call
 * depends only on its context and arguments.
 */
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
	/// <summary>
	/// MADDCOLS takes two or three arguments. Because the third is optional, Call forwards the
	/// count together with the untouched list instead of unpacking fixed positions.
	/// </summary>
	[FunctionMetadata(479)]
	public class RuntimeFunctionMaddcols<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// For example, one argument fails 1 < 2 and four fails 4 > 3, while two or three pass.
			// The check runs before any element is read, so a rejected call never touches the
			// list.
			if ((numberOfArguments < 2) || (numberOfArguments > 3))
			{
				// Only this path logs. Its error comes from a static member of RuntimeValueProxy
				// rather than being built through Proxy.CreateValue as Implementation does.
				context.LogError("wrong number of arguments to function MADDCOLS");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue? Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// Builds the result in two layers. The core ValueProxy makes a text value,
			// EnhancedValue pairs it with the not-implemented error, and the runtime proxy turns
			// that pair into a TValue. Nothing is logged here, so the caller learns of this error
			// only through the return value.
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MADDCOLS not implemented")));
		}
	}

	[FunctionMetadata(531)]
	public class RuntimeFunctionMaddrecords<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MADDRECORDS requires exactly two arguments, and the fixed indexing below relies on
			// this check passing first.
			if (numberOfArguments != 2)
			{
				context.LogError("wrong number of arguments to function MADDRECORDS");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			// Indexing assumes the list holds at least numberOfArguments entries. The first
			// argument binds to DetailName and the second to NumToAdd.
			return Implementation(context, arguments[0], arguments[1]);
		}

		/// <summary>
		/// Both named parameters are received but not read by the body.
		/// </summary>
		public TValue? Implementation(IRuntimeFunctionContext<TValue> context, TValue? DetailName, TValue? NumToAdd)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MADDRECORDS not implemented")));
		}
	}

	[FunctionMetadata(477)]
	public class RuntimeFunctionMaddrows<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MADDROWS uses the same two-to-three range as MADDCOLS, so three arguments pass and
			// four are rejected.
			if ((numberOfArguments < 2) || (numberOfArguments > 3))
			{
				context.LogError("wrong number of arguments to function MADDROWS");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue? Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MADDROWS not implemented")));
		}
	}

	[FunctionMetadata(456)]
	public class RuntimeFunctionMadelrows<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MADELROWS accepts one to three arguments, so a call with no arguments fails the
			// lower bound and is logged.
			if ((numberOfArguments < 1) || (numberOfArguments > 3))
			{
				context.LogError("wrong number of arguments to function MADELROWS");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue? Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MADELROWS not implemented")));
		}
	}

	[FunctionMetadata(460)]
	public class RuntimeFunctionMaset<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MASET needs exactly four arguments, so three or five are rejected before any
			// unpacking.
			if (numberOfArguments != 4)
			{
				context.LogError("wrong number of arguments to function MASET");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			// Positions map in order to Array, Row, Column and Value. Swapping arguments at the
			// call site changes which parameter gets which value.
			return Implementation(context, arguments[0], arguments[1], arguments[2], arguments[3]);
		}

		/// <summary>
		/// Inside this method the name Array refers to the parameter, which hides System.Array.
		/// Like the other parameters, it is not read.
		/// </summary>
		public TValue? Implementation(IRuntimeFunctionContext<TValue> context, TValue? Array, TValue? Row, TValue? Column, TValue? Value)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MASET not implemented")));
		}
	}

	[FunctionMetadata(499)]
	public class RuntimeFunctionMasetcol<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MASETCOL accepts two to four arguments. For example, one fails 1 < 2 and five fails
			// 5 > 4.
			if ((numberOfArguments < 2) || (numberOfArguments > 4))
			{
				context.LogError("wrong number of arguments to function MASETCOL");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue? Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MASETCOL not implemented")));
		}
	}

	[FunctionMetadata(457)]
	public class RuntimeFunctionMcopy<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MCOPY accepts one or two arguments, so the whole list is forwarded with its count.
			if ((numberOfArguments < 1) || (numberOfArguments > 2))
			{
				context.LogError("wrong number of arguments to function MCOPY");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue? Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MCOPY not implemented")));
		}
	}

	[FunctionMetadata(480)]
	public class RuntimeFunctionMdelcols<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MDELCOLS shares the two-to-four range with MASETCOL and MDIALOG.
			if ((numberOfArguments < 2) || (numberOfArguments > 4))
			{
				context.LogError("wrong number of arguments to function MDELCOLS");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue? Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MDELCOLS not implemented")));
		}
	}

	[FunctionMetadata(539)]
	public class RuntimeFunctionMdelrecords<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MDELRECORDS accepts one to four arguments, a wider lower bound than MDELCOLS: a
			// single argument passes here but would fail there.
			if ((numberOfArguments < 1) || (numberOfArguments > 4))
			{
				context.LogError("wrong number of arguments to function MDELRECORDS");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue? Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MDELRECORDS not implemented")));
		}
	}

	[FunctionMetadata(478)]
	public class RuntimeFunctionMdelrows<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MDELROWS uses the same one-to-four range as MDELRECORDS and MGENEVENT.
			if ((numberOfArguments < 1) || (numberOfArguments > 4))
			{
				context.LogError("wrong number of arguments to function MDELROWS");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue? Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MDELROWS not implemented")));
		}
	}

	[FunctionMetadata(508)]
	public class RuntimeFunctionMdialog<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MDIALOG accepts two to four arguments, and the count reaches Implementation
			// unchanged.
			if ((numberOfArguments < 2) || (numberOfArguments > 4))
			{
				context.LogError("wrong number of arguments to function MDIALOG");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue? Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MDIALOG not implemented")));
		}
	}

	[FunctionMetadata(510)]
	public class RuntimeFunctionMend<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MEND takes no arguments at all, so even one argument is logged and rejected.
			if (numberOfArguments != 0)
			{
				context.LogError("wrong number of arguments to function MEND");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			// Only the context is passed on, so the argument list is never read on any path
			// through this class.
			return Implementation(context);
		}

		public TValue? Implementation(IRuntimeFunctionContext<TValue> context)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MEND not implemented")));
		}
	}

	[FunctionMetadata(486)]
	public class RuntimeFunctionMfire<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MFIRE accepts one or two arguments. Zero or three are logged as wrong.
			if ((numberOfArguments < 1) || (numberOfArguments > 2))
			{
				context.LogError("wrong number of arguments to function MFIRE");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue? Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MFIRE not implemented")));
		}
	}

	[FunctionMetadata(521)]
	public class RuntimeFunctionMgenevent<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MGENEVENT accepts one to four arguments, so the forwarded list can hold up to four
			// entries.
			if ((numberOfArguments < 1) || (numberOfArguments > 4))
			{
				context.LogError("wrong number of arguments to function MGENEVENT");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue? Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MGENEVENT not implemented")));
		}
	}

	[FunctionMetadata(487)]
	public class RuntimeFunctionMloadwb<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MLOADWB has the widest range here, from one to thirty arguments. For example, 30
			// passes and 31 fails 31 > 30.
			if ((numberOfArguments < 1) || (numberOfArguments > 30))
			{
				context.LogError("wrong number of arguments to function MLOADWB");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			// The list is forwarded whole, so Implementation may receive anywhere from one to
			// thirty entries.
			return Implementation(context, numberOfArguments, arguments);
		}

		public TValue? Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MLOADWB not implemented")));
		}
	}

	[FunctionMetadata(459)]
	public class RuntimeFunctionMselectedcol<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MSELECTEDCOL requires exactly two arguments before unpacking them by position.
			if (numberOfArguments != 2)
			{
				context.LogError("wrong number of arguments to function MSELECTEDCOL");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			// The first argument binds to Left and the second to Right.
			return Implementation(context, arguments[0], arguments[1]);
		}

		public TValue? Implementation(IRuntimeFunctionContext<TValue> context, TValue? Left, TValue? Right)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MSELECTEDCOL not implemented")));
		}
	}

	[FunctionMetadata(538)]
	public class RuntimeFunctionMselectedrec<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MSELECTEDREC takes no arguments, mirroring MEND, so any supplied argument fails the
			// check.
			if (numberOfArguments != 0)
			{
				context.LogError("wrong number of arguments to function MSELECTEDREC");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			// Only the context goes forward, and the argument list is ignored.
			return Implementation(context);
		}

		public TValue? Implementation(IRuntimeFunctionContext<TValue> context)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MSELECTEDREC not implemented")));
		}
	}

	[FunctionMetadata(458)]
	public class RuntimeFunctionMselectedrow<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MSELECTEDROW requires exactly two arguments, the same as MSELECTEDCOL.
			if (numberOfArguments != 2)
			{
				context.LogError("wrong number of arguments to function MSELECTEDROW");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			// The first argument binds to Above and the second to Below.
			return Implementation(context, arguments[0], arguments[1]);
		}

		public TValue? Implementation(IRuntimeFunctionContext<TValue> context, TValue? Above, TValue? Below)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MSELECTEDROW not implemented")));
		}
	}

	[FunctionMetadata(516)]
	public class RuntimeFunctionMsetformula<TValue> : IRuntimeFunction<TValue> where TValue : class
	{
		public TValue? Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue?> arguments)
		{
			// MSETFORMULA requires exactly two arguments, checked before either index is read.
			if (numberOfArguments != 2)
			{
				context.LogError("wrong number of arguments to function MSETFORMULA");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			// Order matters: the first argument becomes Formula and the second becomes
			// Destination.
			return Implementation(context, arguments[0], arguments[1]);
		}

		/// <summary>
		/// Neither Formula nor Destination is read; the result is the same not-implemented value
		/// regardless of what was passed.
		/// </summary>
		public TValue? Implementation(IRuntimeFunctionContext<TValue> context, TValue? Formula, TValue? Destination)
		{
			return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create<TValue>(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented, ValueProxy<TValue>.Proxy.CreateValue("MSETFORMULA not implemented")));
		}
	}
}
