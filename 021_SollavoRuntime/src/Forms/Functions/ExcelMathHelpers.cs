/*
 * Double arithmetic helpers for ceiling, floor, rounding, truncation, random numbers and
 * logarithms. Scaling to a digit count uses the PosTens table, with its reciprocal for negative
 * counts. Each rounding step first adjusts the scaled value with the FudgeFp or FudgeFpNeg
 * extension before calling Math.Ceiling or Math.Floor. RoundUp and RoundDown share RoundUpOrDown,
 * passing Ceiling or Floor as the step. The Log overloads return a runtime error value instead of
 * NaN or infinity.
 */
namespace Sollavo.Runtime.Forms.Functions
{
    using System;
    using Sollavo.Core.Values.Proxy;
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Values.Proxy;

    public static class ExcelMathHelpers
    {
        /// <summary>
        /// Index i holds 10 to the power i for i from 0 to 16. A positive digit count indexes it
        /// directly and a negative one by its magnitude, and the callers' range checks keep the
        /// index within 0..16.
        /// </summary>
        private static readonly double[] PosTens = new double[]
        {
            1, 
            10, //                   Powers of 10 to 16. 
            100, 
            1000, 
            10000, 
            100000, 
            1000000, 
            10000000, 
            100000000, 
            1000000000, 
            10000000000, 
            100000000000, 
            1000000000000, 
            10000000000000, 
            100000000000000, 
            1000000000000000, 
            10000000000000000
        };

        /// <summary>
        /// Pi to 15 significant digits, a little shorter than Math.PI.
        /// </summary>
        public const double Pi = 3.14159265358979;

        /// <summary>
        /// Divides by significance and adjusts the quotient by FudgeFp, which is subtracted here
        /// and added in Floor. It then takes the ceiling and scales back. The default significance
        /// of 1 rounds to a whole number.
        /// </summary>
        public static double Ceiling(double number, double significance = 1)
        {
            var div = number/significance;
            div -= div.FudgeFp();
            return Math.Ceiling(div)*significance;}

        public static double Floor(double number, double significance = 1)
        {
            var div = number/significance;
            div += div.FudgeFp();
            return Math.Floor(div) * significance;
        }

        /// <summary>
        /// Returns a value in [0, 1) from a Random created for this call.
        /// </summary>
        public static double Rand()
        {
            var rand = new Random();
            return rand.NextDouble();
        }

        /// <summary>
        /// Rounding works on the magnitude and then puts the sign back, so rounding up moves away
        /// from zero for negative numbers too. Digit counts below -16 return 0, and counts above 16
        /// return the number unchanged.
        /// </summary>
        private static double RoundUpOrDown(double number, double numberOfDigits, Func<double, double, double> floorOrCeiling, bool useCeiling)
        {
            // Convert.ToInt32 rounds halves to the even neighbour, so 2.5 gives 2 and 3.5 gives 4.
            // Values beyond the int range throw OverflowException.
            var digits = Convert.ToInt32(numberOfDigits);
            if (digits < -16)
            {
                return 0.0d;
            }
            double rval = number;
            if (digits <= 16)
            {
                var sign = number < 0;
                if (sign)
                {
                    number = -number;
                }
                // A digit count of 2 gives a scale of 100, rounding in hundredths; a count of -2
                // gives 1/100, rounding to hundreds.
                var fTens = digits < 0 ? 1.0d / PosTens[-digits] : PosTens[digits];
                var fixNumber = number * fTens;
                // Rounding up adds FudgeFpNeg and rounding down adds FudgeFp. The Ceiling or Floor
                // step then applies its own adjustment.
                fixNumber += useCeiling ? fixNumber.FudgeFpNeg() : fixNumber.FudgeFp();
                rval = floorOrCeiling(fixNumber, 1) / fTens;

                if (sign)
                {
                    rval = -rval;
                }
            }

            return rval;
        }

        public static double RoundUp(double number, double numberOfDigits)
        {
            return ExcelMathHelpers.RoundUpOrDown(number, numberOfDigits, ExcelMathHelpers.Ceiling, true);
        }

        public static double RoundDown(double number, double numberOfDigits)
        {
            return ExcelMathHelpers.RoundUpOrDown(number, numberOfDigits, ExcelMathHelpers.Floor, false);
        }

        public static double Trunc(double number, int numberOfDigits)
        {
            double rval = 0;
            
            if (numberOfDigits < -16)
                return rval;

            // Digit counts of 16 or more are not scaled and return the number unchanged.
            rval = number;
            if (numberOfDigits < 16)
            {
                var fTens = numberOfDigits < 0 ? 1.0 / PosTens[-numberOfDigits] : PosTens[numberOfDigits];
                rval = number * fTens;
                // Negatives go through Ceiling and non-negatives through Floor, so truncation
                // moves toward zero for either sign.
                rval = (rval < 0 ? ExcelMathHelpers.Ceiling(rval  + rval.FudgeFp()) : ExcelMathHelpers.Floor(rval + rval.FudgeFp())) / fTens;
            }

            return rval;
        }

        public static TValue Log<TValue>(IRuntimeFunctionContext<TValue> context, double number)
            where TValue : class
        {
            // Zero and negative inputs are rejected before Math.Log runs. A NaN input passes this
            // test, but yields NaN below and is caught there.
            if (number <= 0)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidNumber;
            }

            var value = Math.Log(number);
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidNumber;
            }

            return context.CreateValue(value);
        }

        public static TValue Log<TValue>(IRuntimeFunctionContext<TValue> context, double number, double logBase)
            where TValue : class
        {
            if (logBase <= 0)
            {
                // A non-positive base is treated as base 10. A base of 1 makes Math.Log return
                // NaN, which the check below turns into InvalidNumber.
                logBase = 10;
            }
            if (number <= 0)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidNumber;
            }

            var value = Math.Log(number, logBase);
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidNumber;
            }

            return context.CreateValue(value);
        }

    }
}
