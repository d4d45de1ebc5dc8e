/*
 * Supplies the text placed around function-call arguments during unparsing. With a symbol, the
 * call reads symbol(arg,arg). With no symbol, the first argument's text is placed before the
 * parenthesis.
 */
using System;
using Sollavo.Runtime.Functions;

namespace Sollavo.Runtime.Unparser
{
    public class FunctionCallUnparseInfo : IFunctionUnparseInfo
    {
        private readonly string _symbol;

        public FunctionCallUnparseInfo(string symbol)
        {
            _symbol = symbol;
        }

        public string UnparsedText(UnparsedOperatorPosition pos, int indexOfNextArg, int numArguments)
        {
            // With no symbol, the text depends on the next argument's index: "" before the first,
            // "(" before the second and "," after that. Arguments "g", "x" and "y" thus give
            // "g(x,y)", and a lone argument "g" gets the postfix "()", giving "g()".
            if (string.IsNullOrEmpty(_symbol))
            {
                switch (pos)
                {
                    case UnparsedOperatorPosition.PreFix:
                    case UnparsedOperatorPosition.FirstInFix:
                    case UnparsedOperatorPosition.SubsequentInFix:
                        switch (indexOfNextArg)
                        {
                            case 0: return "";
                            case 1:  return "(";
                            default:  return ",";
                        }

                    case UnparsedOperatorPosition.PostFix:
                        if (numArguments == 1)
                            return "()";
                        else
                            return ")";
                    default:
                        throw new ArgumentOutOfRangeException("pos");
                }
            }
            switch (pos)
            {
                case UnparsedOperatorPosition.PreFix:
                    return _symbol+"(";
                case UnparsedOperatorPosition.FirstInFix:
                case UnparsedOperatorPosition.SubsequentInFix:
                    return ",";
                case UnparsedOperatorPosition.PostFix:
                    return ")";
                default:
                    throw new ArgumentOutOfRangeException("pos");
            }
        }
    }
}
