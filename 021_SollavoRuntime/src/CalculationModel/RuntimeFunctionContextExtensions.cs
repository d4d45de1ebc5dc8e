/*
 * Extension helpers that runtime functions call on their context to read arguments and build
 * result values. The ExtractArgument overloads are picked by the type of the default. Each turns
 * one positional argument into a double, bool, int or string through the context's
 * resolve-and-convert calls, and sets a shared error flag that the caller can check after reading
 * all its arguments. CreateValue and the builders next to it pass straight through to the static
 * RuntimeValueProxy for TValue, so they depend on that proxy being set up for the value type in
 * use.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using StringExtensions = System.StringExtensions;

namespace Sollavo.Runtime.CalculationModel
{
    public static class RuntimeFunctionContextExtensions
    {
        public static void LogError<TValue>(this IRuntimeFunctionContext<TValue> context, Func<string> errorFunc)
            where TValue : class
        {
        }

        public static void LogError<TValue>(this IRuntimeFunctionContext<TValue> context, string errorMessage)
            where TValue : class
        {
        }        

        /// <summary>
        /// The defaultValue type picks this overload. An index at or past numArguments returns the
        /// default without touching the list, which lets trailing arguments be optional: with
        /// numArguments 2, index 2 returns defaultValue.
        /// </summary>
        public static double ExtractArgument<TValue>(this IRuntimeFunctionContext<TValue> context, int numArguments, IList<TValue> arguments, int argumentIndex, ref bool gotError, double defaultValue)
            where TValue : class
        {
            if (argumentIndex >= numArguments)
                return defaultValue;

            // A local flag keeps this argument's outcome separate. The caller's gotError is only
            // ever set to true here and never cleared, so one flag can gather failures across
            // several reads.
            var gotErrorArg = false;
            var argument = context.ResolveAndConvertToDouble(arguments[argumentIndex], ref gotErrorArg);
            if (gotErrorArg)
            {
                gotError = true;
                // The message numbers arguments from one, so argumentIndex 0 is reported as
                // argument 1.
                context.LogError(StringExtensions.FormatWith("Expected double for argument {0}", argumentIndex + 1));                
            }
            return argument;
        }

        /// <summary>
        /// Chosen by a bool default, this works like the double overload but converts through
        /// ResolveAndConvertToBool.
        /// </summary>
        public static bool ExtractArgument<TValue>(this IRuntimeFunctionContext<TValue> context, int numArguments, IList<TValue> arguments, int argumentIndex, ref bool gotError, bool defaultValue)
            where TValue : class
        {
            if (argumentIndex >= numArguments)
                return defaultValue;

            var gotErrorArg = false;
            var argument = context.ResolveAndConvertToBool(arguments[argumentIndex], ref gotErrorArg);
            if (gotErrorArg)
            {
                gotError = true;
                context.LogError(StringExtensions.FormatWith("Expected double for argument {0}", argumentIndex + 1));
            }
            return argument;
        }

        /// <summary>
        /// Chosen by an int default, this converts through ResolveAndConvertToInt32 and handles the
        /// default, the flag and the message as the double overload does.
        /// </summary>
        public static int ExtractArgument<TValue>(this IRuntimeFunctionContext<TValue> context, int numArguments, IList<TValue> arguments, int argumentIndex, ref bool gotError, int defaultValue)
            where TValue : class
        {
            if (argumentIndex >= numArguments)
                return defaultValue;

            var gotErrorArg = false;
            var argument = context.ResolveAndConvertToInt32(arguments[argumentIndex], ref gotErrorArg);
            if (gotErrorArg)
            {
                gotError = true;
                context.LogError(StringExtensions.FormatWith("Expected double for argument {0}", argumentIndex + 1));
            }
            return argument;
        }
        
        /// <summary>
        /// Chosen by a string default, this converts through ResolveAndConvertToString and handles
        /// the default, the flag and the message as the other overloads do.
        /// </summary>
        public static string ExtractArgument<TValue>(this IRuntimeFunctionContext<TValue> context, int numArguments, IList<TValue> arguments, int argumentIndex, ref bool gotError, string defaultValue)
            where TValue : class 
        {
            if (argumentIndex >= numArguments)
                return defaultValue;

            var gotErrorArg = false;
            var argument = context.ResolveAndConvertToString(arguments[argumentIndex], ref gotErrorArg);
            if (gotErrorArg)
            {
                gotError = true;
                context.LogError(StringExtensions.FormatWith("Expected double for argument {0}", argumentIndex + 1));
            }
            return argument;
        }

        /// <summary>
        /// This and the other value builders do not read the context argument. Taking it lets
        /// function code write context.CreateValue(...) and have TValue inferred from the context.
        /// </summary>
        public static TValue CreateValue<TValue>(this IRuntimeFunctionContext<TValue> context, double value)
            where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
        }

        /// <summary>
        /// Wraps a sequence of values as a single list value through the proxy.
        /// </summary>
        public static TValue CreateValueFromList<TValue>(this IRuntimeFunctionContext<TValue> context, IEnumerable<TValue> value)
            where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValueFromList(value);
        }

        public static TValue CreateValue<TValue>(this IRuntimeFunctionContext<TValue> context, int value)
            where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
        }

        public static TValue CreateValue<TValue>(this IRuntimeFunctionContext<TValue> context, decimal value)
            where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
        }

        public static TValue CreateValue<TValue>(this IRuntimeFunctionContext<TValue> context, Guid value)
            where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
        }

        public static TValue CreateValue<TValue>(this IRuntimeFunctionContext<TValue> context, DateTime value)
            where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
        }

        public static TValue CreateValue<TValue>(this IRuntimeFunctionContext<TValue> context, bool value)
            where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);            
        }

        public static TValue CreateValue<TValue>(this IRuntimeFunctionContext<TValue> context, string value)
            where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
        }

        /// <summary>
        /// Turns a CalcValueError into a value, so a failure can be returned like any other result.
        /// </summary>
        public static TValue CreateValue<TValue>(this IRuntimeFunctionContext<TValue> context, CalcValueError value)
            where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(value);
        }

        public static TValue CreateValue<TValue>(this IRuntimeFunctionContext<TValue> context, IReference reference)
            where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(reference);            
        }

        /// <summary>
        /// Wraps innerReference as a reflected-reference value through the proxy.
        /// </summary>
        public static TValue CreateReflectReference<TValue>(this IRuntimeFunctionContext<TValue> context, TValue innerReference)
            where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateReflectReference(innerReference);
        }
    }
}
