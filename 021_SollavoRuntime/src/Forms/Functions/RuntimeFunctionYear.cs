/*
 * Computes the YEAR function. Call checks for one argument and resolves it through the context to
 * a date serial number. Implementation reads the calendar year of that serial. A wrong count, an
 * input the conversion rejects, or a serial outside the range DateTime can represent each yield
 * the invalid-value error.
 */
namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Reference;
    using Sollavo.Runtime.Values.Proxy;
    using System;
    using System.Collections.Generic;

    [FunctionMetadata(69)]
    public class RuntimeFunctionYear<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // A wrong count only sets the shared flag here, so the conversion below can still run
            // and a single check reports either failure.
            bool valueInvalid = false;
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function YEAR");
                valueInvalid = true;
            }
            // The flag goes by ref so the conversion can mark the input invalid too; with no
            // arguments 0 is used without indexing the list, and the already-set flag keeps it
            // from reaching Implementation.
            double argdate = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0], ref valueInvalid) : 0;
            if (valueInvalid)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            double result;
            // An ArgumentException from DateTime.FromOADate, raised for serials outside its range,
            // is turned into the invalid-value error here.
            try
            {
                result = Implementation(argdate);
            }
            catch (ArgumentException)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return context.CreateValue(result);
        }

        public double Implementation(double argdate)
        {
            // Serial 1 is the last day of 1899 and serial 2 the first day of 1900, so they return
            // 1899 and 1900.
            return DateTime.FromOADate(argdate).Year;
        }
    }
}
