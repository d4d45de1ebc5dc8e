using System;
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

namespace DesktopHost
{
    /// <summary>
    /// Jobs of the formula language (Sollavo.Runtime): the desktop program fills the rule
    /// engine's pools, hands it formulas and rules, and reads back values and text.
    /// </summary>
    public static class SollavoRuntimeCommands
    {
        /// <summary>
        /// EvaluateFormula "=formula" [name=formula ...]: the names fill the source pool that the
        /// formula reads; prints the value the engine returns.
        /// </summary>
        public static int EvaluateFormula(string[] args)
        {
            var engine = OpenEngine(args.Skip(1));
            Console.WriteLine(engine.EvaluateFormula(args[0]));
            return 0;
        }

        /// <summary>
        /// Unparse "=formula": parses the formula and prints the text the unparser writes back.
        /// </summary>
        public static int Unparse(string[] args)
        {
            var engine = OpenEngine(Enumerable.Empty<string>());
            var library = new LightFunctionLibrary<CalcValue>();
            var parsingHost = new EvaluationEngineParsingHost(engine, library, new FormsAstParser(), PortableReferenceCreator.Creator);
            var formula = Formula.Parse<CalcValue>(args[0], parsingHost, engine);
            Console.WriteLine(formula == null ? "#ParseError" : new FormulaUnparser<CalcValue>(library).Unparse(engine, formula));
            return 0;
        }

        /// <summary>
        /// RunRules sourceFile rulesFile [--all]: each file holds "name=formula" lines; the source
        /// lines fill the source pool, the rules fill the destination pool, which is printed.
        /// --all runs the rules on every source value (ExecuteRulesOnAllValues).
        /// </summary>
        public static int RunRules(string[] args)
        {
            var engine = OpenEngine(File.ReadAllLines(args[0]));
            var rules = File.ReadAllLines(args[1]);
            var done = args.Contains("--all") ? engine.ExecuteRulesOnAllValues(rules) : engine.ExecuteRules(rules);
            foreach (var entry in engine.GetDataPool("Destination").OrderBy(e => e.Key, StringComparer.Ordinal))
                Console.WriteLine(entry.Key + " = " + entry.Value);
            return done ? 0 : 1;
        }

        /// <summary>
        /// Transform "=formula" "=argument" ...: evaluates each argument, then runs the formula
        /// as a transform expression on them and prints the result.
        /// </summary>
        public static int Transform(string[] args)
        {
            var engine = OpenEngine(Enumerable.Empty<string>());
            var parameters = args.Skip(1).Select(engine.EvaluateFormula).ToArray();
            Console.WriteLine(new TransformExpression(args[0], engine).Execute(parameters));
            return 0;
        }

        /// <summary>
        /// The engine over a "Source" and a "Destination" pool; each "name=formula" line puts the
        /// formula's value into the source pool. Running no rules opens the pools for formulas.
        /// </summary>
        private static TransformationEngine OpenEngine(System.Collections.Generic.IEnumerable<string> sourceLines)
        {
            var engine = new TransformationEngine();
            engine.SetContext("Source", "Destination");
            engine.ExecuteRules(new string[0]);
            var source = engine.GetDataPool("Source");
            foreach (var line in sourceLines.Where(l => l.Contains("=")))
            {
                var i = line.IndexOf('=');
                source[line.Substring(0, i).Trim()] = engine.EvaluateFormula(line.Substring(i));
            }
            return engine;
        }
    }
}
