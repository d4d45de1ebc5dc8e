namespace Sollavo.Runtime.Unparser
{
    /// <summary>
    /// This class creates unparse information such as prefix and infix syntax.
    /// </summary>
    public static class FunctionUnparseInfoFactory
    {
        /// <summary>
        /// Returns a PreOrInFixFunctionUnparseInfo, so the symbol is written before a single
        /// operand and between several operands.
        /// </summary>
        public static IFunctionUnparseInfo CreatePreFixUnparseInfo(string symbol)
        {
            return new PreOrInFixFunctionUnparseInfo(symbol);
        }

        /// <summary>
        /// The symbol is written after a single operand and between several operands; nothing is
        /// written before the operands.
        /// </summary>
        public static IFunctionUnparseInfo CreatePostFixUnparseInfo(string symbol)
        {
            return new PostOrInFixFunctionUnparseInfo(symbol);
        }

        /// <summary>
        /// Returns the same class as the prefix factory, so an infix operator given exactly one
        /// argument is written as a prefix operator.
        /// </summary>
        public static IFunctionUnparseInfo CreateInFixUnparseInfo(string symbol)
        {
            return new PreOrInFixFunctionUnparseInfo(symbol);
        }

        public static IFunctionUnparseInfo CreateFunctionCallUnparseInfo(string symbol)
        {
            return new FunctionCallUnparseInfo(symbol);
        }

        /// <summary>
        /// A symbol of exactly three characters supplies the opening, delimiter and closing text,
        /// one character each; any other length falls back to parentheses and commas. For example
        /// "{;}" gives "{", ";" and "}".
        /// </summary>
        public static IFunctionUnparseInfo CreateListUnparseInfo(string symbol)
        {
            return symbol.Length != 3 ?
                new ListUnparseInfo("(", ",", ")") :
                new ListUnparseInfo(symbol.Substring(0, 1), symbol.Substring(1, 1), symbol.Substring(2, 1));
        }

        /// <summary>
        /// Same three-character rule as lists, with "[", "," and "]" as the fallback; "&lt;|&gt;"
        /// gives "&lt;", "|" and "&gt;".
        /// </summary>
        public static IFunctionUnparseInfo CreateIndexerUnparseInfo(string symbol)
        {
            return symbol.Length != 3 ?
                new IndexerUnparseInfo("[", ",", "]") :
                new IndexerUnparseInfo(symbol.Substring(0, 1), symbol.Substring(1, 1), symbol.Substring(2, 1));
        }
    }

    /// <summary>
    /// Implementation of IFunctionUnparseInfo for an indexer. 
    /// </summary>
    public class IndexerUnparseInfo : IFunctionUnparseInfo
    {
        private readonly string _prefix;
        private readonly string _delimiter;
        private readonly string _suffix;

        public IndexerUnparseInfo(string prefix, string delimiter, string suffix)
        {
            _prefix = prefix;
            _delimiter = delimiter;
            _suffix = suffix;
        }

        #region Implementation of IFunctionUnparseInfo

        /// <summary>
        /// Writes nothing in front of the target, so the target expression stands alone; the
        /// opening bracket goes after the first argument and the closing bracket after the last.
        /// </summary>
        public string UnparsedText(UnparsedOperatorPosition pos, int indexOfNextArgument, int numArguments)
        {
            switch (pos)
            {
                case UnparsedOperatorPosition.PreFix:
                    return string.Empty;

                case UnparsedOperatorPosition.FirstInFix:
                    return _prefix;

                case UnparsedOperatorPosition.SubsequentInFix:
                    return _delimiter;

                case UnparsedOperatorPosition.PostFix:
                    return _suffix;

                default:
                    throw new System.ArgumentOutOfRangeException("pos");
            }
        }

        #endregion
    }

    /// <summary>
    /// Implementation of IFunctionUnparseInfo for a list literal. 
    /// </summary>
    public class ListUnparseInfo : IFunctionUnparseInfo
    {
        private readonly string _prefix;
        private readonly string _delimiter;
        private readonly string _suffix;

        public ListUnparseInfo(string prefix, string delimiter, string suffix)
        {
            _prefix = prefix;
            _delimiter = delimiter;
            _suffix = suffix;
        }

        #region Implementation of IFunctionUnparseInfo

        /// <summary>
        /// Unlike the indexer, the opening text is written in front of all arguments, and both
        /// infix positions use the delimiter.
        /// </summary>
        public string UnparsedText(UnparsedOperatorPosition pos, int indexOfNextArgument, int numArguments)
        {
            switch (pos)
            {
                case UnparsedOperatorPosition.PreFix:
                    return _prefix;

                case UnparsedOperatorPosition.FirstInFix:
                case UnparsedOperatorPosition.SubsequentInFix:
                    return _delimiter;

                case UnparsedOperatorPosition.PostFix:
                    return _suffix;

                default:
                    throw new System.ArgumentOutOfRangeException("pos");
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents Post- or Infix operators. PostFix operators emit the symbol after a single operand,
    /// infix operators emit the symbol between multiple arguments.
    /// </summary>
    public class PostOrInFixFunctionUnparseInfo : IFunctionUnparseInfo
    {
        private readonly string _symbol;

        public PostOrInFixFunctionUnparseInfo(string symbol)
        {
            _symbol = symbol;
        }

        #region Implementation of IFunctionUnparseInfo

        /// <summary>
        /// Returns the text to display for this function in the provided context.
        /// </summary>
        /// <param name="pos">The position of the parameter being unparsed relative to the function.</param>
        /// <param name="indexOfNextArgument">An index to multiple parameters.</param>
        /// <param name="numArguments">Total number of arguments being passed to the function.</param>
        /// <returns>the unparsed text for this position.</returns>
        public string UnparsedText(UnparsedOperatorPosition pos, int indexOfNextArgument, int numArguments)
        {
            switch (pos)
            {
                case UnparsedOperatorPosition.FirstInFix:
                case UnparsedOperatorPosition.SubsequentInFix:
                    return UnparseInFix(numArguments);
                case UnparsedOperatorPosition.PostFix:
                    return UnparsePostFix(numArguments);
                case UnparsedOperatorPosition.PreFix:
                    return "";
                default:
                    throw new System.ArgumentOutOfRangeException("pos");
            }
        }

        #endregion

        /// <summary>
        /// When unparsing an infix operator the operator is skipped when there is at most one argument.
        /// </summary>
        /// <param name="numArguments">Total number of arguments being passed to the function.</param>
        /// <returns>unparsed text for this symbol</returns>
        private string UnparseInFix(int numArguments)
        {
            // With zero or one argument there is nothing to separate, so no infix symbol is
            // written.
            if (numArguments > 1)
            {
                return _symbol;
            }
            return UnparsePreFix();
        }

        /// <summary>
        /// Nothing is written before the operands of this operator.
        /// </summary>
        /// <returns>empty string.</returns>
        private string UnparsePreFix()
        {
            return "";
        }

        private string UnparsePostFix(int numArguments)
        {
            // The symbol follows only a single operand; with two or more operands it was already
            // written between them, so it is not repeated at the end.
            return numArguments == 1 ? _symbol : UnparsePreFix();
        }
    }

    /// <summary>
    /// Represents Pre- or Infix operators. PreFix operators emit the symbol before a single operand,
    /// infix operators emit the symbol between multiple arguments.
    /// </summary>
    public class PreOrInFixFunctionUnparseInfo : IFunctionUnparseInfo
    {
        private readonly string _symbol;

        public PreOrInFixFunctionUnparseInfo(string symbol)
        {
            _symbol = symbol;
        }

        #region Implementation of IFunctionUnparseInfo

        /// <summary>
        /// Each symbol is written at exactly one place: before the operand when there is one
        /// argument, and between operands when there are several. It is never written after them.
        /// </summary>
        public string UnparsedText(UnparsedOperatorPosition pos, int indexOfNextArgument, int numArguments)
        {
            switch (pos)
            {
                case UnparsedOperatorPosition.PreFix:
                    return UnparsePreFix(numArguments);
                case UnparsedOperatorPosition.FirstInFix:
                case UnparsedOperatorPosition.SubsequentInFix:
                    return UnparseInFix(numArguments);
                case UnparsedOperatorPosition.PostFix:
                    return "";
                default:
                    throw new System.ArgumentOutOfRangeException("pos");
            }
        }

        #region String Unparsing

        private string UnparsePreFix(int numArguments)
        {
            // With zero or two or more arguments nothing is written in front, so an infix use
            // never gains a leading symbol.
            return numArguments == 1 ? _symbol : "";
        }

        private string UnparseInFix(int numArguments)
        {
            return numArguments > 1 ? _symbol : "";
        }
        #endregion
        #endregion
    }
}
