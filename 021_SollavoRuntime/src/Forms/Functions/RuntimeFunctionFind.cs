/*
 * Implements FIND: it searches a value list for a text element matching a search value and returns
 * the element, its 1-based position, or an unset value. Call accepts two or three arguments.
 * Implementation resolves the search value and the list, reads optional flag bits, and walks the
 * list calling TestItem on each element until one reports a hit. BeginsWith switches from
 * case-insensitive whole-text equality to a case-insensitive prefix match, and ReturnIndex returns
 * the position instead of the element.
 */
using System.Collections.Generic;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Descriptors;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Functions;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata((int)RuntimeFunctionID.FIND)]
    public class RuntimeFunctionFind<TValue>:IRuntimeFunction<TValue> where TValue: class
    {
       
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments < 2 || numberOfArguments > 3)
            {
                context.LogError("wrong number of arguments to function FIND");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return Implementation(context, numberOfArguments, arguments);

        }

        /// <summary>
        /// Option bits; an options value of 5 sets both, giving a prefix match that returns the
        /// position.
        /// </summary>
        const int BeginsWith = 0x01;
        const int ReturnIndex = 0x04;

        /// <summary>
        /// Returns true to stop the search, with result set to the matching element or to an error
        /// value; non-text elements and misses return false with an unset result.
        /// </summary>
        bool TestItem(IRuntimeFunctionContext<TValue> context, TValue toFind, TValue item,out TValue result, int options)
        {
            item = context.DeepResolveToValue(item);
            if (RuntimeValueProxy<TValue>.Proxy.IsString(item))
            {
                bool gotError = false;
                var findText = RuntimeValueProxy<TValue>.Proxy.ConvertToString(toFind,ref gotError);
                var itemText = RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(item);
                // In prefix mode a null or empty search text never matches and conversion errors
                // are ignored, so the search simply moves on.
                if ((options & BeginsWith) != 0)
                {
                    if (!string.IsNullOrEmpty(findText) && itemText.StartsWith( findText,System.StringComparison.InvariantCultureIgnoreCase) )
                    {
                        result = item;
                        return true;
                    }
                }
                else
                {
                    // In exact mode a search value that cannot convert to text gives an error value.
                    if (gotError || findText == null)
                    {
                        result = RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
                        return true;
                    }
                    if (findText.Equals(itemText,System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        result = item;
                        return true;
                    }
                }
 
            }

            result = ValueProxy<TValue>.UnsetValue;
            return false;
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context,
            int numberOfArguments,
            IList<TValue> arguments)
        {
            var valueToFind = context.DeepResolveToValue(arguments[0]);
            var valueList = context.DeepResolveToValue(arguments[1]);
            bool gotError = false;
            // Conversion errors for the options argument go into gotError and are ignored; options
            // default to 0, exact match returning the item.
            var options = numberOfArguments > 2 ? context.ResolveAndConvertToInt32(arguments[2],ref gotError) : 0;

            // A second argument that is not a value list skips the loop and yields the unset
            // result.
            if (RuntimeValueProxy<TValue>.Proxy.IsValueList(valueList))
            {
                var itemNumber = 0;
                foreach (var item in RuntimeValueProxy<TValue>.Proxy.ActualValue<IEnumerable<TValue>>(valueList))
                {
                    // Incremented before the test so that the first element is position 1; a match
                    // on the third element with ReturnIndex set returns 3.
                    itemNumber++;
                    if (TestItem(context,valueToFind,item,out var result, options))
                    {
                        // An error value from TestItem is returned as it is, even with ReturnIndex
                        // set, so a failed conversion is never reported as a position.
                        return (options & ReturnIndex) != 0 && result != RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue
                            ? ValueProxy<TValue>.Proxy.CreateValue(itemNumber) : result;
                    }
                }
                                
            }

            return Sollavo.Runtime.Values.Proxy.RuntimeValueProxy<TValue>.UnsetValue;
        }
    }

}
