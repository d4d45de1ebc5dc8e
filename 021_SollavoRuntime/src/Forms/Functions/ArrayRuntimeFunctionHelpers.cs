using System;
using StringExtensions = System.StringExtensions;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;


namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>
    /// Helper functions to make implementing array functions easier. Array functions will be used frequently in Sollavo
    /// to encapsulate all possible combinations of scalar and arrays used for parameters.
    /// </summary>
    /// <typeparam name="TValue"></typeparam>
    public static class ArrayRuntimeFunctionHelpers<TValue> where TValue : class
    {
        /// <summary>
        /// Default unary scalar function for functions that operate on a scalar and either return a scalar or an array. 
        /// The function will resolve references to make calling the function easier.
        /// If the error flag is set, an invalid value error is returned instead of the function's result.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="arg"></param>
        /// <param name="gotError"></param>
        /// <param name="func"></param>
        /// <returns></returns>
        public static TValue PerformArrayScalarUnaryOp(IRuntimeFunctionContext<TValue> context, TValue arg, 
            ref bool gotError,
            Func<IRuntimeFunctionContext<TValue>, TValue, TValue> func)
        {
            TValue result = default;

            // To make array processing easier, we dereference for the function
            arg = context.DeepResolveToValue(arg);

            // Array arguments are not handled and throw.
            if (RuntimeValueProxy<TValue>.Proxy.IsValueArray(arg))
            {
                throw new NotImplementedException();
            }            
            // func always runs, even when gotError is already set.
            result = func(context, arg);
            
            // An error flag replaces whatever func returned with an invalid-value error. Because
            // gotError is by ref, errors that func raises through a captured flag also count.
            if (gotError)
            {
                result = RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidValue);
            }
            return result;
        }

        /// <summary>
        /// Default binary scalar function for functions that operate on a scalar and either return a scalar or an array. 
        /// The function will resolve references to make calling the function easier.
        /// If the error flag is set, an invalid value error is returned instead of the function's result.
        /// </summary>        
        /// <param name="context"></param>
        /// <param name="argLeft"></param>
        /// <param name="argRight"></param>
        /// <param name="gotError"></param>
        /// <param name="func"></param>
        /// <returns></returns>
        public static TValue PerformArrayScalarBinaryOp(IRuntimeFunctionContext<TValue> context, 
            TValue argLeft, 
            TValue argRight, 
            ref bool gotError,
            Func<IRuntimeFunctionContext<TValue>, TValue, TValue, TValue> func)
        {
            TValue result = default;           

            // To make array processing easier, we dereference for the function
            argLeft  = context.DeepResolveToValue(argLeft);
            // Both sides are resolved before either array check, so a reference to an array is
            // rejected the same way as an array.
            argRight = context.DeepResolveToValue(argRight);

            // Handle four cases:
            // 1. Scalar op Scalar
            // 2. Array op Scalar
            // 3. Scalar op Array
            // 4. Array op Array
            if (RuntimeValueProxy<TValue>.Proxy.IsValueArray(argLeft))
            {
                throw new NotImplementedException();
            }            

            if (RuntimeValueProxy<TValue>.Proxy.IsValueArray(argRight))
            {
                throw new NotImplementedException();
            }            

            // Deal with scalar only case
            result = func(context, argLeft, argRight);

            // As in the unary case, any error flag overrides the computed result.
            if (gotError)
            {
                result = RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidValue);
            }
            return result;
        }
    }
}
