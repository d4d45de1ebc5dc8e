/*
 * Turns a formula tree back into text. Unparse stores the context and lets the formula accept this
 * visitor. Values and references are rendered against that stored context. Each function node
 * receives its arguments already as strings and joins them with the texts its unparse info gives
 * for the prefix, between arguments and the postfix.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Values;

using Sollavo.Runtime.Formulas.Static;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Unparser
{
    public class FormulaUnparser<TValue> : IStackBasedFormulaVisitor<TValue, string>, IFormulaUnparser<TValue>
        where TValue : class
    {
        private readonly IFunctionUnparseHelper<FunctionId> _helper;
        /// <summary>
        /// Per-call state set by Unparse and read by VisitValue and VisitReference; it must be set
        /// before Accept runs.
        /// </summary>
        private INavigableByUniformId _context;

        public FormulaUnparser(IFunctionUnparseHelper<FunctionId> helper)
        {
            _helper = helper;
        }

        public string VisitFormula(int numComponents)
        {
            return "";
        }

        private string ValueToString(INavigableByUniformId context, TValue value) 
        {
            return ValueUnparser.UnparseFormulaConstantValue(value, _helper, context);
        }
        
        private static string ReferenceToString(INavigableByUniformId context, IReference reference)
        {
            return ReferenceUnparser.UnparseReference(context, reference);
        }

        public string VisitValue(TValue value)
        {
            return ValueToString(_context, value);
        }

        public string VisitReference(IReference reference)
        {
            return ReferenceToString(_context, reference);
        }

        public string VisitFunction(FunctionId functionId, int numArguments, IList<string> arguments)
        {
            var sb = new StringBuilder();
            // Without a helper, the call is rendered by JoinWithDelimiter with the function id
            // plus "(", then "," and ")".
            if (_helper == null)
            {
                return arguments.JoinWithDelimiter(functionId+"(", ",", ")", false);
            }
            var unparseInfo = _helper.UnparseInfo(functionId);
            // With FunctionCallUnparseInfo("SUM") and arguments "A1" and "2": prefix "SUM(", then
            // "A1", first infix ",", then "2", postfix ")" gives "SUM(A1,2)". The index passed is
            // that of the next argument.
            sb.Append(unparseInfo.UnparsedText(UnparsedOperatorPosition.PreFix, 0, numArguments));
            if (numArguments > 0)
            {
                sb.Append(arguments[0]);
                if (numArguments > 1)
                {
                    sb.Append(unparseInfo.UnparsedText(UnparsedOperatorPosition.FirstInFix, 1, numArguments));
                    sb.Append(arguments[1]);
                }
                for (int i=2; i< numArguments; i++)
                {
                    sb.Append(unparseInfo.UnparsedText(UnparsedOperatorPosition.SubsequentInFix, i, numArguments));
                    sb.Append(arguments[i]);
                }
            }
            sb.Append(unparseInfo.UnparsedText(UnparsedOperatorPosition.PostFix, numArguments, numArguments));
            return sb.ToString();
        }

        public string Unparse(INavigableByUniformId context, IFormula<TValue> formula)
        {
            _context = context;
            if (formula == null) return string.Empty;
            return formula.Accept(this);
        }
    }
}
