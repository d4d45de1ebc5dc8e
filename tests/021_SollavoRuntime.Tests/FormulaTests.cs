/*
 * Drives the formula language through TransformationEngine: evaluation on pool values, error
 * values, function results, parsing and unparsing, lambdas, regular expressions, rules that fill
 * pools, and writing values to a stream and back. Engine sets the Source and Destination pools,
 * runs an empty rule list, and then fills Source from "name=formula" lines, each evaluated as a
 * formula. Every test therefore starts from a known pool state. The rule tests read back the
 * Destination and Rules pools that the engine fills.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Formulas;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Forms.Parser;
using Sollavo.Runtime.Models.Active.Implementation;
using Sollavo.Runtime.Transformation;
using Sollavo.Runtime.Unparser;
using Sollavo.Runtime.Values;
using Sollavo.Runtime.Values.Proxy;
using Xunit;

namespace Sollavo.Runtime.Tests
{
    public class FormulaTests
    {
        /// <summary>
        /// The engine as the desktop program opens it: source and destination pools, the source
        /// filled from "name=formula" lines.
        /// </summary>
        private static TransformationEngine Engine(params string[] source)
        {
            var engine = new TransformationEngine();
            engine.SetContext("Source", "Destination");
            engine.ExecuteRules(new string[0]);
            foreach (var line in source)
            {
                // Splits at the first '='. The value keeps that '=' so it is evaluated as a
                // formula; for example, "price=12.5" stores the result of "=12.5" under "price".
                var i = line.IndexOf('=');
                engine.GetDataPool("Source")[line.Substring(0, i)] = engine.EvaluateFormula(line.Substring(i));
            }
            return engine;
        }

        [Fact]
        public void EvaluatesAFormulaOnPoolValues()
        {
            var engine = Engine("price=12.5", "qty=4", "name=\"Widget\"", "C4=5");
            Assert.Equal(50.0, engine.EvaluateFormula("=price*qty").AsDouble);
            // C4 holds 5, and $C$4 and C4 both read that entry: 5+5+1 = 11.
            Assert.Equal(11.0, engine.EvaluateFormula("=$C$4+C4+1").AsDouble);
            Assert.Equal("Widget: big", engine.EvaluateFormula("=name&\": \"&IF(price*qty>40,\"big\",\"small\")").AsString);
            // A pool name before '!' selects the pool: 12.5+1 = 13.5.
            Assert.Equal(13.5, engine.EvaluateFormula("=Source!price+1").AsDouble);
            // A name found in no pool gives an unset value, not an error.
            Assert.True(engine.EvaluateFormula("=missing").IsUnset);
        }

        [Fact]
        public void ARangeEnumeratesItsCellsButReadsNoEntryAsOneValue()
        {
            var engine = Engine("C4=1", "C5=2", "Source=5");
            // Inside a function the range supplies C4 and C5, giving 1²+2² = 5. As a whole formula
            // the range is not a single value, so it gives InvalidValue.
            Assert.Equal(5.0, engine.EvaluateFormula("=SUMSQ(C4:C5)").AsDouble);
            var value = engine.EvaluateFormula("=C4:C5");
            Assert.True(value.IsError);
            Assert.Equal(CalcValueError.InvalidValue, value.AsError);
        }

        /// <summary>
        /// Incomplete formulas give ParseError. CHAR's argument 3000000000 is beyond Int32, and
        /// MONTH, YEAR, DAY and WEEKDAY get a serial past the dates they accept.
        /// </summary>
        [Theory]
        [InlineData("=1+", CalcValueError.ParseError)]
        [InlineData("=(1+2", CalcValueError.ParseError)]
        [InlineData("=1/0", CalcValueError.DivideByZero)]
        [InlineData("=PRODUCT(\"abc\")", CalcValueError.InvalidValue)]
        [InlineData("=CHAR(3000000000)", CalcValueError.InvalidValue)]
        [InlineData("=DATEVALUE(\"xyz\")", CalcValueError.InvalidValue)]
        [InlineData("=MONTH(3000000)", CalcValueError.InvalidValue)]
        [InlineData("=YEAR(3000000)", CalcValueError.InvalidValue)]
        [InlineData("=DAY(3000000)", CalcValueError.InvalidValue)]
        [InlineData("=WEEKDAY(3000000)", CalcValueError.InvalidValue)]
        public void ErrorsComeBackAsErrorValues(string formula, CalcValueError error)
        {
            // Each formula runs on an empty engine, so only the formula itself can produce the
            // error.
            var value = Engine().EvaluateFormula(formula);
            Assert.True(value.IsError);
            Assert.Equal(error, value.AsError);
        }

        /// <summary>
        /// Results are compared to 10 decimal places. ROUND, ROUNDDOWN and TRUNC with 20 digits
        /// leave 1.5 unchanged.
        /// </summary>
        [Theory]
        [InlineData("=ASINH(-100000000)", -19.1138279245123)]
        [InlineData("=FLOOR(0,5)", 0)]
        [InlineData("=ROUND(1.5,20)", 1.5)]
        [InlineData("=ROUNDDOWN(1.5,20)", 1.5)]
        [InlineData("=TRUNC(1.5,20)", 1.5)]
        public void FunctionsGiveTheirSpreadsheetResults(string formula, double expected)
        {
            Assert.Equal(expected, Engine().EvaluateFormula(formula).AsDouble, 10);
        }

        [Fact]
        public void ParsesEmptyListsEmptyFirstArgumentsAndLongIntegers()
        {
            var engine = Engine();
            // The empty list literal, an empty first argument read as 0 (so ROUND(,2) is 0), and
            // an integer literal beyond Int32 all parse.
            Assert.Empty(engine.EvaluateFormula("=[]").AsValueList);
            Assert.Equal(0.0, engine.EvaluateFormula("=ROUND(,2)").AsDouble);
            Assert.Equal(12345678901.0, engine.EvaluateFormula("=12345678901").AsDouble);
        }

        /// <summary>
        /// C4 is "apple", C5 "pear" and C6 12. The "&lt;" criterion counts only the number 12, and
        /// the text "12" matches the number 12.
        /// </summary>
        [Theory]
        [InlineData("=COUNTIF(C4:C6,\"<12345678901\")", 1)]
        [InlineData("=COUNTIF(C4:C6,\"apple\")", 1)]
        [InlineData("=COUNTIF(C4:C6,\"12\")", 1)]
        public void CriteriaCountTheMatchingCells(string formula, double expected)
        {
            Assert.Equal(expected, Engine("C4=\"apple\"", "C5=\"pear\"", "C6=12").EvaluateFormula(formula).AsDouble);
        }

        /// <summary>
        /// With x = 4, 2*(3+4)-4/2 = 12 and 10-4-3 groups from the left to give 3. The comparison
        /// binds after +, so 1+2&gt;2 is TRUE.
        /// </summary>
        [Theory]
        [InlineData("=1+2*3", 7)]
        [InlineData("=(1+2)*3", 9)]
        [InlineData("=10-4-3", 3)]
        [InlineData("=2*(3+x)-x/2", 12)]
        [InlineData("=1+2>2", 1)]
        public void OperatorsBindByPrecedence(string formula, double expected)
        {
            var value = Engine("x=4").EvaluateFormula(formula);
            // Booleans are mapped to 1 or 0 so that every case compares as a number.
            Assert.Equal(expected, value.IsBool ? (value.AsBool ? 1 : 0) : value.AsDouble);
        }

        [Theory]
        [InlineData("=((a,b) -> a*b)(3,4)", 12)]
        [InlineData("=21 |> x -> x*2", 42)]
        [InlineData("=x |> _*10", 40)]
        public void LambdasAreCalledWithTheirArguments(string formula, double expected)
        {
            // x is 4 in the pool. In "21 |> x -> x*2" the lambda's own x receives 21, while "_"
            // stands for the piped value, the pool's 4, giving 40.
            Assert.Equal(expected, Engine("x=4").EvaluateFormula(formula).AsDouble);
        }

        [Fact]
        public void RegularExpressionsMatchSplitAndReplace()
        {
            var engine = Engine();
            // A bare pattern must match the whole text, so "abc123" gives unset. [1] picks a
            // capture group, [S] splits at each match, and a quoted string replaces each match.
            Assert.Equal("123", engine.EvaluateFormula("=\"123\" |> {[0-9]+}").AsString);
            Assert.True(engine.EvaluateFormula("=\"abc123\" |> {[0-9]+}").IsUnset);
            Assert.Equal("123", engine.EvaluateFormula("=\"abc123\" |> {[a-z]+([0-9]+)}[1]").AsString);
            Assert.Equal(new[] { "a", "b", "c" }, engine.EvaluateFormula("=\"a-b-c\" |> {-}[S]").AsValueList.Select(v => RuntimeValue.FromRawValue(v).AsString));
            Assert.Equal("abc###", engine.EvaluateFormula("=\"abc123\" |> {[0-9]}[\"#\"]").AsString);
        }

        /// <summary>
        /// Unparsing drops the leading '=' and the spaces around "|&gt;", but keeps the spaces
        /// around "-&gt;" and every $ mark.
        /// </summary>
        [Theory]
        [InlineData("=2*(3+x)", "2*(3+x)")]
        [InlineData("=$C$4+C$4*$C4-C4", "$C$4+C$4*$C4-C4")]
        [InlineData("=IF(a>=2,\"y\",\"n\")", "IF(a>=2,\"y\",\"n\")")]
        [InlineData("=((a,b) -> a*b)(3,4)", "((a,b) -> a*b)(3,4)")]
        [InlineData("=\"abc\" |> {[a-z]+}[G]", "\"abc\"|>{[a-z]+}[G]")]
        [InlineData("=x%", "x%")]
        public void UnparsesAParsedFormula(string formula, string text)
        {
            var engine = Engine();
            var library = new LightFunctionLibrary<CalcValue>();
            // Parsing needs the engine, a function library, the forms AST parser and a reference
            // creator; the same library is also given to the unparser.
            var parsingHost = new EvaluationEngineParsingHost(engine, library, new FormsAstParser(), PortableReferenceCreator.Creator);
            var parsed = Formula.Parse<CalcValue>(formula, parsingHost, engine);
            Assert.Equal(text, new FormulaUnparser<CalcValue>(library).Unparse(engine, parsed));
        }

        [Fact]
        public void UnparsesAFractionalConstantWithAPointOnAnyCulture()
        {
            var engine = Engine();
            var library = new LightFunctionLibrary<CalcValue>();
            var parsingHost = new EvaluationEngineParsingHost(engine, library, new FormsAstParser(), PortableReferenceCreator.Creator);
            var parsed = Formula.Parse<CalcValue>("=ROUND(2.5*x,1)", parsingHost, engine);
            var culture = CultureInfo.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so a culture-dependent format would
            // write "2,5".
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("ROUND(2.5*x,1)", new FormulaUnparser<CalcValue>(library).Unparse(engine, parsed));
            }
            finally
            {
                // Restored in finally so that a failed assertion does not leave the thread on
                // de-DE.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void RulesFillTheDestinationPool()
        {
            var engine = Engine("price=10", "qty=3", "name=\"Widget\"");
            // Rules run in order. "not a rule" is skipped and the call still returns true. "sum"
            // reads the "total" that an earlier rule of the same call wrote: 30+1 = 31.
            Assert.True(engine.ExecuteRules(new[] { "total=price*qty", "label=name&\" x\"&qty", "not a rule", "sum=Destination!total+1" }));
            var destination = engine.GetDataPool("Destination");
            Assert.Equal(new[] { "label", "sum", "total" }, destination.Keys.OrderBy(k => k));
            Assert.Equal(30.0, destination["total"].AsDouble);
            Assert.Equal("Widget x3", destination["label"].AsString);
            Assert.Equal(31.0, destination["sum"].AsDouble);
        }

        [Fact]
        public void RulesOnAllValuesPreferTheNamedRuleOverStar()
        {
            var engine = Engine("price=10", "qty=3", "name=\"Widget\"");
            // Each source value gets the "*" rule with "_" as that value (10*2, 3*2). name has its
            // own rule, so it gets "Widget!" instead of the star rule.
            Assert.True(engine.ExecuteRulesOnAllValues(new[] { "*=_*2", "name=_&\"!\"" }));
            var destination = engine.GetDataPool("Destination");
            Assert.Equal(20.0, destination["price"].AsDouble);
            Assert.Equal(6.0, destination["qty"].AsDouble);
            Assert.Equal("Widget!", destination["name"].AsString);
        }

        [Fact]
        public void RulesNamedWithAnUnderscoreGoToTheRulesPool()
        {
            var engine = Engine("price=10");
            Assert.True(engine.ExecuteRules(new[] { "_rate=price*2" }));
            // A rule whose name starts with "_" stores its result in the Rules pool rather than in
            // Destination.
            Assert.Equal(20.0, engine.GetDataPool("Rules")["_rate"].AsDouble);
        }

        [Fact]
        public void TransformExpressionAppliesItsLambdaToTheParameters()
        {
            var engine = Engine();
            // The lambda receives the parameters in order, so "x" and 5 give "x-5". A formula that
            // is not a lambda ignores the parameter.
            Assert.Equal("x-5", new TransformExpression("=(a,b) -> a&\"-\"&b", engine).Execute("x", 5).AsString);
            Assert.Equal(7.0, new TransformExpression("=3+4", engine).Execute(1).AsDouble);
        }

        [Fact]
        public void StoredTextValuesOfEveryFinalKindNeedNoResolving()
        {
            var proxy = RuntimeValueProxy<string>.Proxy;
            // Dates, decimals, byte arrays and lists created through the string proxy are all
            // final values, so none of them is resolvable.
            Assert.False(proxy.IsResolvable(proxy.CreateValue(new System.DateTime(2020, 1, 2))));
            Assert.False(proxy.IsResolvable(proxy.CreateValue(2.5m)));
            Assert.False(proxy.IsResolvable(proxy.CreateValue(new byte[] { 1, 2 })));
            Assert.False(proxy.IsResolvable(proxy.CreateValueFromList(new[] { proxy.CreateValue(1) })));
        }

        /// <summary>
        /// Each value is written to a stream, read back and compared by its text form. The cases
        /// cover numbers, text, a boolean, a nested list, an error and the empty value.
        /// </summary>
        [Theory]
        [InlineData("=42")]
        [InlineData("=-7")]
        [InlineData("=2.5")]
        [InlineData("=\"text\"")]
        [InlineData("=TRUE")]
        [InlineData("=[1,\"a\",[2.5]]")]
        [InlineData("=#Div/0!")]
        [InlineData("=#Empty")]
        public void RuntimeValuesWriteAndReadBack(string formula)
        {
            var value = Engine().EvaluateFormula(formula);
            var stream = new MemoryStream();
            value.WriteToStream(stream);
            stream.Position = 0;
            Assert.Equal(value.ToString(), RuntimeValue.ReadFromStream(stream).ToString());
        }
    }
}
