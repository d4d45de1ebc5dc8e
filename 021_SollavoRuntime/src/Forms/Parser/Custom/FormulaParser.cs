/*
 * Turns formula text into a tree of IAstNode objects by recursive descent, with one method per
 * precedence level running from ParseFormula down through comparison, concatenation, additive,
 * multiplicative, power, percent, unary sign, postfix forms and atoms. Rules record their start
 * position and, on failure, usually call Reject to rewind the shared ParseState cursor, so a
 * caller can try the next alternative from the same place. ParseState also carries a stack of
 * parse flags; callers push a flag around one sub-parse to enable type-code letters or ".."
 * slices, then pop it. After an expression is parsed, AllowLiftLambda rewrites trees that use the
 * "_" placeholder or match type codes into Lambda:Implicit or Lambda:Match nodes, and ParseMatch
 * chains "criteria ? action" pairs. Every node is built through the Create* factories, so a
 * subclass can change the tree shape by overriding them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Sollavo.Core;
using Sollavo.Core.Matrix;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Parser;

namespace Sollavo.Runtime.Forms.Parser.Custom
{
#pragma warning disable 1591 // disable warning: no documentation comments on something

    /// <summary>
    /// This is a handwritten ANTLR-like parser for the Object model's formula language.
    /// </summary>
    public class FormulaParser
    {
        #region Constants

        /// <summary>
        /// Static nesting counter for the DEBUG_PARSER trace hooks. It goes up by two on each rule
        /// entry and down by two on each accept or reject, and, being static, it is shared by every
        /// instance.
        /// </summary>
        private static int _debugMsgLevel = 0;

        /// <summary>
        /// App-defined type numbers that tag the Variant values this parser creates. They let later
        /// stages tell an error literal, format string, type code, regular expression, slice
        /// constant or property name apart from an ordinary string, so each number has to stay
        /// distinct from the others.
        /// </summary>
        private const int AppTypeErrorValue = -100;
        private const int AppTypeFormatString = -101;
        private const int AppTypeTypeCode = -102;
        private const int AppTypeRegularExpression = -104;
        private const int AppTypeSliceProperty = -105;
        private const int AppTypePropertyName = -106;

        #endregion

        #region Parser Tokens

        /// <summary>
        /// Property name after a dot: a letter first, then letters, digits or underscores, e.g.
        /// "Count" in "list.Count". The \G anchor makes each of these regexes match only at the
        /// index passed to Match, so they test the text at the cursor and never search further
        /// ahead.
        /// </summary>
        private static readonly Regex _isProperty = new Regex(
                @"\G([a-zA-Z]+[_0-9a-zA-Z]*)", RegexOptions.Compiled);

        /// <summary>
        /// Identifier: it starts with letters, underscore or '$', or with digits and dots followed
        /// by one of those, so "2x" is an identifier. After that it may hold letters, digits,
        /// underscores and single dots. A dot followed by another dot ends the match, so "a..b"
        /// yields "a" and leaves ".." for slice parsing, while "a.b.c" stays one token.
        /// </summary>
        private static readonly Regex _isIdentifier = new Regex(
                @"\G((?:(?:[_a-zA-Z$]+)|(?:[0-9.]+[_a-zA-Z$]+))(?:[_a-zA-Z0-9]|\.(?!\.))*)",
                RegexOptions.Compiled);

        /// <summary>
        /// Cell-reference probe: one or two column letters and a row number, each part optionally
        /// marked with '$', e.g. "A1" or "$B$12". The negative lookahead refuses a match that goes
        /// on with a name character or a dot, so "A1x" and "A1.Count" are not taken as cells.
        /// </summary>
        private static readonly Regex _mayBeCellRef = new Regex(
                @"\G(\$?[a-zA-Z]{1,2}\$?[0-9]+(?![_a-zA-Z0-9.]))", RegexOptions.Compiled);

        /// <summary>
        /// Range-reference probe: two cell forms joined by ':' with no spaces, e.g. "A1:$C$3".
        /// Callers try it before the cell probe because the text "A1:B2" also begins with a valid
        /// cell match.
        /// </summary>
        private static readonly Regex _mayBeRangeRef = new Regex(
                @"\G(\$?[a-zA-Z]{1,2}\$?[0-9]+:(\$?[a-zA-Z]{1,2}\$?[0-9]+(?![_a-zA-Z0-9.])))",
                RegexOptions.Compiled);

        /// <summary>
        /// Wider identifier used for bracketed form names, sheet names and literal parameters. It
        /// may begin with a digit, so "3rd" is one token, and dots follow the same rule that stops
        /// a match at "..".
        /// </summary>
        private static readonly Regex _isIdentifierEx = new Regex(
                @"\G([_a-z0-9A-Z$]+(?:[_a-zA-Z0-9]|\.(?!\.))*)", RegexOptions.Compiled);

        /// <summary>
        /// An optional minus sign is part of the match, so "-5" is read as one literal rather than
        /// as a Negate node.
        /// </summary>
        private static readonly Regex _isInteger =
                new Regex(@"\G(-?\d+)", RegexOptions.Compiled);

        /// <summary>
        /// Decimal: digits, then a dot not followed by another dot, then an optional fraction; or a
        /// dot and digits. This accepts "1.", "1.5" and ".5". The lookahead keeps "1..3" from being
        /// read as the double "1.", so the integer rule takes "1" and ".." stays for slicing.
        /// </summary>
        private static readonly Regex _isDouble = new Regex(@"\G(-?\d+\.(?!\.)\d*|-?\.\d+)",
                RegexOptions.Compiled);

        #endregion

        #region Debug

        /// <summary>
        /// Trace hooks that run only when DEBUG_PARSER is defined; the Conditional attribute drops
        /// every call to them from other builds. StackTrace(1).GetFrame(0) names the calling rule.
        /// </summary>
        [Conditional("DEBUG_PARSER")]
        public static void DebugEnter(ParseState ps, int startPos)
        {
            _debugMsgLevel += 2;
            string name = new StackTrace(1).GetFrame(0).GetMethod().Name;
        }

        /// <summary>
        /// Counterpart of DebugEnter; it lowers the shared depth by two when a rule accepts.
        /// </summary>
        [Conditional("DEBUG_PARSER")]
        public static void DebugAccept(ParseState ps, int startPos)
        {
            string name = new StackTrace(1).GetFrame(0).GetMethod().Name;
            _debugMsgLevel -= 2;
        }

        [Conditional("DEBUG_PARSER")]
        public static void DebugReject(ParseState ps, int startPos)
        {
            string name = new StackTrace(1).GetFrame(0).GetMethod().Name;
            _debugMsgLevel -= 2;
        }

        [Conditional("DEBUG_PARSER")]
        public static void DebugReject(ParseState ps, int startPos, string reason)
        {
            string name = new StackTrace(1).GetFrame(0).GetMethod().Name;
            _debugMsgLevel -= 2;
        }

        /// <summary>
        /// Renders the finished tree as XML through ToXml, again only when DEBUG_PARSER is defined.
        /// </summary>
        [Conditional("DEBUG_PARSER")]
        public static void DumpParsedFormula(IAstNode ast)
        {
            string xml = ast.ToXml().ToString();
        }

        #endregion

        /// <summary>
        /// Common failure exit. It moves the cursor back to returnTo, clears the out tree and
        /// returns false, so a single `return Reject(...)` both rewinds and reports failure, and a
        /// rejected rule never leaves the cursor part-way through its text. ParseFormula also
        /// places it on the right of || to turn leftover input into a failure.
        /// </summary>
        public static bool Reject(ParseState ps, out IAstNode ast, int returnTo)
        {
            ps.ReturnTo(returnTo);
            ast = null;
            return false;
        }

        /// <summary>
        /// Public entry point. It wraps the text in a fresh ParseState at position zero, with
        /// Remaining set to the full length, and parses it as one whole formula. It returns false
        /// with a null tree when no rule matches or input is left over. formula must not be null,
        /// since its Length is read.
        /// </summary>
        public virtual bool Parse(string formula, out IAstNode ast)
        {
            ParseState ps = new ParseState { Text = formula, Position = 0, Remaining = formula.Length };
            return ParseFormula(ps, out ast);
        }

        /// <summary>
        /// Accepts an optional leading '=' and one expression. Only when that expression is a cell
        /// or range reference can a comma list of further cell or range atoms follow; these fold to
        /// the left into Region nodes. For example, "A1:B2, C3, D4" gives Region(Region(A1:B2, C3),
        /// D4). Success requires Remaining at or below zero; otherwise the whole parse rewinds and
        /// fails.
        /// </summary>
        protected virtual bool ParseFormula(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;
            if (!ps.Start()) return Reject(ps, out ast, startPos);

            // The leading '=' is optional and is skipped together with any whitespace after it.
            if (ps.Current == '=')
            {
                ps.AdvanceNextNonWhite();
            }

            if (!ParseExpression(ps, out ast)) return Reject(ps, out ast, startPos);
            ps.SkipWhite();

            if (ps.Current == ',')
            {
                if (IsCellOrRangeRef(ast) && ps.AdvanceNextNonWhite())
                {
                    IAstNode nextRef;

                    // ParseAtom, not ParseExpression, reads each later member, so only a bare
                    // reference can follow a comma. With "A1, B1+1", the loop stops at '+', the
                    // input is not used up, and the formula fails.
                    while (ParseAtom(ps, out nextRef) && IsCellOrRangeRef(nextRef))
                    {
                        ast = CreateBinaryExpression("Region", ast, nextRef);

                        ps.SkipWhite();
                        if (ps.Current != ',') break;

                        ps.AdvanceNextNonWhite();
                    }
                }
            }

            // Reject returns false, so the || yields true only when every character was consumed.
            return ps.Remaining <= 0 || Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Cells and ranges, whether local or qualified by a form or sheet, count as region
        /// members; names do not. Any other reference type throws ArgumentOutOfRangeException, so a
        /// new AstReferenceType has to be added to this switch.
        /// </summary>
        protected virtual bool IsCellOrRangeRef(IAstNode ast)
        {
            if (ast.NodeType == AstNodeType.Reference)
            {
                switch (ast.ReferenceValue.ReferenceType)
                {
                    case AstReferenceType.LocalName: return false;
                    case AstReferenceType.LocalCell: return true;
                    case AstReferenceType.LocalRange: return true;
                    case AstReferenceType.ExplicitName: return false;
                    case AstReferenceType.ExplicitCell: return true;
                    case AstReferenceType.ExplicitRange: return true;
                    default: throw new ArgumentOutOfRangeException();
                }
            }

            return false;
        }

        /// <summary>
        /// Tries three readings in order. A comparison, lifted to a lambda when it uses "_" or type
        /// codes, wins unless the next non-space character is '?'. That '?' marks the comparison as
        /// the criteria of a match, so the cursor is rewound and the text is read again. An
        /// explicit lambda gets the same check, and finally ParseMatch reads "criteria ? action".
        /// So "x &gt; 1" returns GreaterThan, while "x &gt; 1 ? 'big'" goes through to ParseMatch.
        /// </summary>
        protected virtual bool ParseExpression(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            if (ParseComparison(ps, out ast))
            {
                // All three allow flags are true, so this fails only when type codes conflict or a
                // tree is both an implicit and a match lambda; a plain expression passes through
                // unchanged.
                if (!AllowLiftLambda(ref ast, allowImplicit: true, allowMatch: true, allowNonLambda: true))
                {
                    return Reject(ps, out ast, startPos);
                }

                ps.SkipWhite();
                char c = ps.Current;

                if (c != '?') return true;

                // The comparison is discarded and reparsed as criteria, because criteria enable
                // type-code letters that the plain comparison did not.
                ps.ReturnTo(startPos);
            }

            if (ParseExplicitLambda(ps, out ast))
            {
                ps.SkipWhite();
                if (ps.Current != '?') return true;

                ps.ReturnTo(startPos);
            }

            if (ParseMatch(ps, out ast)) return true;

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// A left-associative loop over the loosest binary operators, with each operand a
        /// concatenation. It handles =, &lt;&gt;, &lt;=, &lt;, &gt;=, &gt;, the pipe "|&gt;", and
        /// the type operators ":&gt;" and ":?". "a = b = c" gives Equal(Equal(a, b), c). Any other
        /// character ends the loop and leaves the cursor on it for the caller. A missing right
        /// operand rewinds the whole comparison to its start, not just the last operator.
        /// </summary>
        protected virtual bool ParseComparison(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            if (!ParseConcatenation(ps, out ast)) return Reject(ps, out ast, startPos);

            while (ps.SkipWhite())
            {
                IAstNode right;
                char c = ps.Current;

                switch (c)
                {
                    case '=':

                        if (!ps.AdvanceNextNonWhite() || !ParseConcatenation(ps, out right))
                            return Reject(ps, out ast, startPos);

                        ast = CreateBinaryExpression("Equal", ast, right);
                        break;

                    case '<':

                        // Advance steps past '<' and returns the following character, which
                        // selects <>, <= or plain <. For plain '<' that character already begins
                        // the right operand, so whitespace is skipped but nothing is consumed.
                        char c_equal_gt = ps.Advance();

                        switch (c_equal_gt)
                        {
                            case '>':

                                if (!ps.AdvanceNextNonWhite() || !ParseConcatenation(ps, out right))
                                    return Reject(ps, out ast, startPos);

                                ast = CreateBinaryExpression("NotEqual", ast, right);
                                break;

                            case '=':

                                if (!ps.AdvanceNextNonWhite() || !ParseConcatenation(ps, out right))
                                    return Reject(ps, out ast, startPos);

                                ast = CreateBinaryExpression("LessThanOrEqual", ast, right);
                                break;

                            default:

                                if (!ps.SkipWhite() || !ParseConcatenation(ps, out right))
                                    return Reject(ps, out ast, startPos);

                                ast = CreateBinaryExpression("LessThan", ast, right);
                                break;
                        }
                        break;

                    case '>':

                        // As with '<', the returned character decides between >= and >. In the >
                        // case it is the first character of the right operand.
                        char c_equal = ps.Advance();
                        if (c_equal == '=')
                        {
                            if (!ps.AdvanceNextNonWhite() || !ParseConcatenation(ps, out right))
                                return Reject(ps, out ast, startPos);

                            ast = CreateBinaryExpression("GreaterThanOrEqual", ast, right);
                        }
                        else
                        {
                            if (!ps.SkipWhite() || !ParseConcatenation(ps, out right))
                                return Reject(ps, out ast, startPos);

                            ast = CreateBinaryExpression("GreaterThan", ast, right);
                        }
                        break;

                    case '|':

                        char c_gt = ps.Advance();
                        if (c_gt == '>')
                        {
                            if (!ps.AdvanceNextNonWhite()) return Reject(ps, out ast, startPos);
                            // The right side is a full expression, so it can be lifted into a
                            // lambda. "xs |> _ + 1" gives ApplyLambda(xs, Lambda:Implicit(Add(_,
                            // 1))). A '|' that is not followed by '>' fails the comparison.
                            if (!ParseExpression(ps, out right)) return Reject(ps, out ast, startPos);

                            ast = CreateBinaryExpression("ApplyLambda", ast, right);
                        }
                        else
                        {
                            return Reject(ps, out ast, startPos);
                        }

                        break;

                    case ':':

                        // A type cast (":>") or type test (":?") expression.

                        switch (ps.LookAhead())
                        {
                            // LookAhead reads the character after ':' without moving, and the
                            // cursor is still on ':'. Advance plus AdvanceNextNonWhite then step
                            // over both characters. The type must be a single code letter, and "_"
                            // is refused here.
                            case '>':

                                ps.Advance();
                                if (!ps.AdvanceNextNonWhite() || !ParseTypeCode(ps, out right, false))
                                    return Reject(ps, out ast, startPos);

                                ast = CreateBinaryExpression("TypeCast", ast, right);
                                break;

                            case '?':

                                ps.Advance();
                                if (!ps.AdvanceNextNonWhite() || !ParseTypeCode(ps, out right, false))
                                    return Reject(ps, out ast, startPos);

                                ast = CreateBinaryExpression("TypeTest", ast, right);
                                break;

                            default:

                                return Reject(ps, out ast, startPos);
                        }

                        break;

                    default:

                        return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Rewrites a freshly parsed tree into a lambda when it contains lambda markers. A "_"
        /// outside any match node makes an implicit lambda: inner Lambda:Implicit wrappers are
        /// removed and the result is wrapped once, so "_ * 2" gives Lambda:Implicit(Multiply(_,
        /// 2)). TypeCode letters make a match lambda, so with type codes enabled "n &gt; 0" becomes
        /// Lambda:Match("n", GreaterThan(n, 0)). The method returns false when the flags forbid the
        /// kind found; for plain trees it returns allowNonLambda.
        /// </summary>
        protected virtual bool AllowLiftLambda(
                ref IAstNode ast, bool allowImplicit, bool allowMatch, bool allowNonLambda)
        {
            bool isImplicitLambda = IsImplicitLambda(ast);

            // typeCode starts empty so that IsMatchLambda records the first code it meets.
            // mismatchedTypeCodes is set when a later code differs from it.
            string typeCode = string.Empty;
            bool mismatchedTypeCodes = false;
            bool isMatchLambda = IsMatchLambda(ast, ref typeCode, ref mismatchedTypeCodes);

            if (mismatchedTypeCodes)
            {
                // A match lambda must end up with a single type code; mismatched ones can't be lifted.

                return false;
            }

            if ((isImplicitLambda) && (isMatchLambda))
            {
                // A lambda cannot be both implicit and a match lambda.

                return false;
            }

            if (isImplicitLambda)
            {
                if (!allowImplicit)
                {
                    return false;
                }

                // Lifting before wrapping keeps a single lambda level: any inner Lambda:Implicit
                // already built for a sub-expression is replaced by its body.
                ast = LiftImplicitLambda(ast);
                ast = CreateUnaryExpression("Lambda:Implicit", ast);

                return true;
            }

            if (isMatchLambda)
            {
                if (!allowMatch)
                {
                    return false;
                }

                // The order matters. FixupMatchLambda first turns TypeCode nodes into name
                // references, and LiftMatchLambda then inlines the bodies of nested Lambda:Match
                // nodes. The code string goes in as child 0, where ParseMatch and
                // HasMismatchedTypeCodes read it with AsString[0].
                ast = FixupMatchLambda(ast);
                ast = LiftMatchLambda(ast);
                ast = CreateBinaryExpression("Lambda:Match", CreateConstant(typeCode), ast);

                return true;
            }

            return allowNonLambda;
        }

        /// <summary>
        /// ParseTypeCode() reduces relevant tokens, and is not very generalized to deal with
        /// everything (see the body of this method).
        /// </summary>
        protected virtual bool ParseTypeCode(ParseState ps, out IAstNode ast, bool allowUnderscore)
        {
            // Reads a whole identifier with the general identifier regex and consumes it along
            // with trailing whitespace. It then accepts the token only if it is one of the
            // single-letter codes below, so "int" or "x" rewinds and fails. The result is a bare
            // constant tagged AppTypeTypeCode, not the TypeCode function node that ParseAtom
            // builds.
            int startPos = ps.Position;
            Match m = _isIdentifier.Match(ps.Text, ps.Position);

            if (m.Success == false) return Reject(ps, out ast, startPos);

            string strCode = m.Value;
            ps.ConsumeThenSkipWhite(m.Length);

            if (strCode.Length == 1)
            {
                // Only single-character type codes are recognized.

                char c = strCode[0];

                switch (c)
                {
                    case '_':

                        // The wildcard type code is only accepted when the caller allows it.

                        if (!allowUnderscore)
                        {
                            return Reject(ps, out ast, startPos);
                        }

                        ast = CreateConstant(
                                Variant.CreateAppDefinedValue(
                                AppTypeTypeCode, strCode));

                        return true;

                    // These are the same seventeen letters as the type-code switch in ParseAtom. A
                    // letter added in one place has to be added in the other, or criteria parsing
                    // and type casts will accept different letters.
                    case 'A': case 'B': case 'D': case 'E': case 'L': case 'N': case 'T':
                    case 'b': case 'c': case 'd': case 'e': case 'g': case 'i': case 'n': case 'p': case 'u': case 'z':

                        ast = CreateConstant(
                                Variant.CreateAppDefinedValue(
                                AppTypeTypeCode, strCode));

                        return true;
                }
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Parses "criteria ? action". The action is first tried as another match, so "a ? b ? 'x'"
        /// nests to the right as MatchExpression(a, MatchExpression(b, 'x')). When the criteria is
        /// a Lambda:Match, its code letter is read and the single action is parsed with type-code
        /// letters enabled. An action whose top node is a Lambda:Match with a different letter
        /// fails the whole match and rewinds.
        /// </summary>
        protected virtual bool ParseMatch(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            if (!ParseCriteria(ps, out ast)) return Reject(ps, out ast, startPos);
            ps.SkipWhite();

            if (ps.Current != '?') return Reject(ps, out ast, startPos);
            if (!ps.AdvanceNextNonWhite()) return Reject(ps, out ast, startPos);

            IAstNode action;
            // '\0' is never compared, because HasMismatchedTypeCodes is called only when
            // allowMatchingTypeCodes became true.
            char typeCode = '\0';
            bool allowMatchingTypeCodes = false;

            if ((ast.NodeType == AstNodeType.Function) && (ast.FunctionName == "Lambda:Match"))
            {
                // The letter is the first character of the string constant that AllowLiftLambda
                // stored as child 0. A lone type code from ParseTypeCode, as in "n ? ...", is a
                // constant rather than a function node, so no letter is enforced in that case.
                typeCode = ((ast.Children[0]).ConstantValue.Value).AsString[0];
                allowMatchingTypeCodes = true;
            }

            if (ParseMatch(ps, out action))
            {
                ast = CreateBinaryExpression("MatchExpression", ast, action);
                return true;
            }

            if (allowMatchingTypeCodes)
            {
                // Push and pop are paired, and PopParseFlags runs whether or not the action
                // parsed, so the flag cannot stay set for the caller.
                ps.PushParseFlags(ParseFlags.AllowTypeCode);
            }

            bool parsed = ParseMatchAction(ps, out action);

            if (allowMatchingTypeCodes)
            {
                ps.PopParseFlags();
            }

            if (parsed)
            {
                // First, we know that a typeCode was set when parsing the criteria, and we want to
                // enforce matching type codes. If we find a nested match lambda with a different
                // typeCode set, we want to reject this parse so the correct lambda is run at runtime.
                bool misMatchedTypeCodes = (allowMatchingTypeCodes && HasMismatchedTypeCodes(typeCode, action));

                if (!misMatchedTypeCodes)
                {
                    ast = CreateBinaryExpression("MatchExpression", ast, action);
                    return true;
                }
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Checks only the action's top node. A Lambda:Match there must carry the same letter; any
        /// other node, even one holding deeper match lambdas, counts as agreeing.
        /// </summary>
        private static bool HasMismatchedTypeCodes(char typeCode, IAstNode ast)
        {
            if ((ast.NodeType == AstNodeType.Function) && (ast.FunctionName == "Lambda:Match"))
            {
                char otherTypeCode = ((ast.Children[0]).ConstantValue.Value).AsString[0];

                return otherTypeCode != typeCode;
            }

            return false;
        }

        /// <summary>
        /// An action is a quoted format string, an explicit lambda, or a comparison lifted to a
        /// lambda. A quoted string becomes a bare format-string constant; unlike ParseLiteral, no
        /// "[...]" parameter list is read after it here.
        /// </summary>
        protected virtual bool ParseMatchAction(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            string formatString;

            // ParseString is reached only when the cursor sits on a single quote, so double-quoted
            // text goes to the comparison branch as an ordinary string literal.
            if ((ps.Current == '\'') && ParseString(ps, '\'', out formatString))
            {
                ast = CreateFormatString(formatString);
            }
            else if (ParseExplicitLambda(ps, out ast))
            {
                return true;
            }
            else
            {
                // Parse everything lowest-level to parse here, and lift the call to a lambda.

                if (!ParseComparison(ps, out ast)) return Reject(ps, out ast, startPos);

                if (!AllowLiftLambda(ref ast, true, true,
                        true))
                {
                    return Reject(ps, out ast, startPos);
                }
            }

            return true;
        }

        /// <summary>
        /// Walks function nodes and replaces each inner Lambda:Implicit with its body, editing
        /// Children in place and returning the same root. For CallLambda only the arguments are
        /// visited, and for ApplyLambda only the left operand, so a lambda being called or applied
        /// keeps its own wrapper. References and constants come back unchanged.
        /// </summary>
        protected virtual IAstNode LiftImplicitLambda(IAstNode ast)
        {
            if (ast.NodeType == AstNodeType.Function)
            {
                switch (ast.FunctionName)
                {
                    case "Lambda:Implicit":

                        // Return the node inside of a Lambda:Implicit call, so lambdas are not nested.

                        return ast.Children[0];

                    case "CallLambda":

                        // Skip the first child, it's the lambda being invoked.

                        for (int i = 1; i < ast.Children.Count; i++)
                        {
                            ast.Children[i] = LiftImplicitLambda(ast.Children[i]);
                        }
                        return ast;

                    case "ApplyLambda":

                        // Only the left side of "|>" is lifted; the right side is the lambda being
                        // applied and stays wrapped.
                        ast.Children[0] = LiftImplicitLambda(ast.Children[0]);
                        return ast;

                    default:

                        break;
                }

                for (int i = 0; i < ast.Children.Count; i++)
                {
                    ast.Children[i] = LiftImplicitLambda(ast.Children[i]);
                }
            }

            return ast;
        }

        /// <summary>
        /// The same walk as LiftImplicitLambda, but for Lambda:Match. An inner match lambda is
        /// replaced by its second child, the action, and its code constant is dropped.
        /// AllowLiftLambda has already confirmed through IsMatchLambda that the dropped code equals
        /// the outer one.
        /// </summary>
        protected virtual IAstNode LiftMatchLambda(IAstNode ast)
        {
            if (ast.NodeType == AstNodeType.Function)
            {
                switch (ast.FunctionName)
                {
                    case "Lambda:Match":

                        // Return the action node. The action becomes the body of this actual lambda.

                        return ast.Children[1];

                    case "CallLambda":

                        for (int i = 1; i < ast.Children.Count; i++)
                        {
                            ast.Children[i] = LiftMatchLambda(ast.Children[i]);
                        }
                        return ast;

                    case "ApplyLambda":

                        ast.Children[0] = LiftMatchLambda(ast.Children[0]);
                        return ast;

                    default:

                        break;
                }

                for (int i = 0; i < ast.Children.Count; i++)
                {
                    ast.Children[i] = LiftMatchLambda(ast.Children[i]);
                }
            }

            return ast;
        }

        /// <summary>
        /// Returns true when the tree uses the "_" placeholder outside any match node.
        /// MatchExpression and Lambda:Match stop the search, and the callee of CallLambda and the
        /// right side of ApplyLambda are not searched. So Add(_, 1) is true, while CallLambda(f, x)
        /// is false.
        /// </summary>
        protected virtual bool IsImplicitLambda(IAstNode ast)
        {
            if (ast.NodeType == AstNodeType.Reference &&
                ast.ReferenceValue is AstSimpleNameReference)
            {
                AstSimpleNameReference localName = ast.ReferenceValue as AstSimpleNameReference;

                if (localName.Name == "_") return true;
            }

            if (ast.NodeType == AstNodeType.Function)
            {
                switch (ast.FunctionName)
                {
                    case "Lambda:Implicit":

                        return true;

                    case "MatchExpression":
                    case "Lambda:Match":

                        return false;

                    case "CallLambda":

                        // Skip the first child, it's the lambda being invoked.

                        return ast.Children.Skip(1).Any(IsImplicitLambda);

                    case "ApplyLambda":

                        return IsImplicitLambda(ast.Children[0]);

                    default:

                        if (ast.Children.Any(IsImplicitLambda))
                        {
                            return true;
                        }
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// Reports whether the tree holds match type codes and records the first one in typeCode. A
        /// TypeCode node or a nested Lambda:Match contributes its letter, and a later different
        /// letter sets mismatchedTypeCodes while still returning true. Type casts and tests search
        /// only their left operand. Lambda:Implicit and MatchExpression end the search. With type
        /// codes enabled, "i + n" sees "i" and then "n" and flags a mismatch.
        /// </summary>
        protected virtual bool IsMatchLambda(IAstNode ast, ref string typeCode, ref bool mismatchedTypeCodes)
        {
            if (ast.NodeType == AstNodeType.Function)
            {
                int startAt = 0;
                string captured;

                switch (ast.FunctionName)
                {
                    case "TypeCode":

                        // The first type code found binds the lambda; any later one has to be
                        // the same, otherwise the type codes are flagged as mismatched.

                        captured = ast.Children[0].ConstantValue.Value.AsAppDefinedValue.Value.AsString;

                        if (string.IsNullOrEmpty(typeCode))
                        {
                            typeCode = captured;
                        }
                        else
                        {
                            if (typeCode != captured)
                            {
                                mismatchedTypeCodes = true;
                            }
                        }

                        return true;

                    case "TypeCast":
                    case "TypeTest":

                        return IsMatchLambda(ast.Children[0], ref typeCode, ref mismatchedTypeCodes);

                    case "Lambda:Match":

                        // A nested Lambda:Match keeps its letter as a plain string constant, so it
                        // is read with AsString directly, unlike the TypeCode case.
                        captured = ast.Children[0].ConstantValue.Value.AsString;

                        if (string.IsNullOrEmpty(typeCode))
                        {
                            typeCode = captured;
                        }
                        else
                        {
                            if (typeCode != captured)
                            {
                                mismatchedTypeCodes = true;
                            }
                        }

                        return true;

                    case "Lambda:Implicit":

                        return false;

                    case "CallLambda":

                        // Skip the first child, it's the lambda being invoked.
                        startAt = 1;
                        break;

                    case "ApplyLambda":

                        return IsMatchLambda(ast.Children[0], ref typeCode, ref mismatchedTypeCodes);

                    case "MatchExpression":

                        return false;

                    default:

                        break;
                }

                bool matches = false;

                // Every child is visited, so all type codes below this node are checked.

                foreach (IAstNode c in ast.Children.Skip(startAt))
                {
                    if (IsMatchLambda(c, ref typeCode, ref mismatchedTypeCodes))
                    {
                        matches = true;
                    }
                }

                return matches;
            }

            return false;
        }

        /// <summary>
        /// Replaces each TypeCode node with a simple name reference spelled by its letter, so "n
        /// &gt; 0" becomes GreaterThan(n, 0) with n an ordinary name. Nested Lambda:Match,
        /// Lambda:Implicit and MatchExpression nodes are left as they are. Casts, tests and
        /// ApplyLambda fix only their left child, and CallLambda skips its callee. Children are
        /// edited in place.
        /// </summary>
        protected virtual IAstNode FixupMatchLambda(IAstNode ast)
        {
            if (ast.NodeType == AstNodeType.Function)
            {
                int startAt = 0;

                switch (ast.FunctionName)
                {
                    case "TypeCode":

                        // Turn the type code into a simple name reference.

                        string typeCode = ast.Children[0].ConstantValue.Value.AsAppDefinedValue.Value.AsString;
                        return CreateReference(new AstSimpleNameReference { Name = typeCode });

                    case "TypeCast":
                    case "TypeTest":

                        ast.Children[0] = FixupMatchLambda(ast.Children[0]);
                        return ast;

                    case "Lambda:Match":
                    case "Lambda:Implicit":

                        return ast;

                    case "CallLambda":

                        // First argument is the thing to call
                        startAt = 1;
                        break;

                    case "ApplyLambda":

                        ast.Children[0] = FixupMatchLambda(ast.Children[0]);
                        return ast;

                    case "MatchExpression":

                        return ast;
                }

                for (int i = startAt; i < ast.Children.Count; i++)
                {
                    ast.Children[i] = FixupMatchLambda(ast.Children[i]);
                }
            }

            return ast;
        }

        /// <summary>
        /// Reads "args -&gt; body", e.g. "x -&gt; x * 2" or "(a, b) -&gt; a + b", and gives
        /// Lambda:Explicit(argument list, body). The arrow is matched ignoring case. The body is
        /// only a comparison, so a following '?' is left for ParseExpression to rewind, and the
        /// whole lambda then serves as a match criteria. Any failure rewinds to the start so that
        /// other readings can be tried.
        /// </summary>
        protected virtual bool ParseExplicitLambda(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            if (!ParseLambdaArgs(ps, out IAstNode lambdaArgs)) return Reject(ps, out ast, startPos);

            ps.SkipWhite();

            if (!ps.ConsumeMatching("->", StringComparison.InvariantCultureIgnoreCase))
                return Reject(ps, out ast, startPos);

            if (!ps.SkipWhite() || !ParseComparison(ps, out IAstNode body))
                return Reject(ps, out ast, startPos);

            ast = CreateBinaryExpression("Lambda:Explicit", lambdaArgs, body);

            return true;
        }

        /// <summary>
        /// Arguments are either one identifier or a parenthesized, comma-separated list of
        /// identifiers; "()", "(a,,b)" and "(a b)" all fail. Each argument is a string constant
        /// from ParseIdentifier, not a reference node, and the result is an AstNodeList.
        /// </summary>
        protected virtual bool ParseLambdaArgs(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            if (ParseIdentifier(ps, out IAstNode singleArg))
            {
                ast = new AstNodeList(singleArg);
                return true;
            }

            AstNodeList multipleArgs = new AstNodeList();

            if (ps.Current != '(') return Reject(ps, out ast, startPos);
            ps.AdvanceNextNonWhite();

            if (ps.Current == ')') return Reject(ps, out ast, startPos);

            bool haveArg = false;

            while (ps.SkipWhite())
            {
                switch (ps.Current)
                {
                    case ')':

                        ps.Advance();
                        ast = multipleArgs;
                        return true;

                    case ',':

                        if (!haveArg) return Reject(ps, out ast, startPos);

                        haveArg = false;
                        ps.Advance();
                        continue;

                    default:

                        if (haveArg) return Reject(ps, out ast, startPos);

                        haveArg = true;

                        if (!ParseIdentifier(ps, out IAstNode argChild))
                        {
                            return Reject(ps, out ast, startPos);
                        }

                        multipleArgs.Add(argChild);
                        break;
                }
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Tries the criteria forms in order. First comes a lone type-code letter, or "_", followed
        /// directly by '?', as in "n ? ...". Then a "{regex}" literal, then an explicit lambda.
        /// Otherwise a comparison is parsed with type-code letters enabled and lifted, so "n &gt;
        /// 0" becomes a Lambda:Match. A type code not followed by '?' is rewound so the comparison
        /// path can read it.
        /// </summary>
        protected virtual bool ParseCriteria(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            if (ParseTypeCode(ps, out ast, true))
            {
                ps.SkipWhite();

                if (ps.Current != '?')
                {
                    ps.ReturnTo(startPos);
                }
                else
                {
                    return true;
                }
            }

            if (ParseRegularExpression(ps, out ast))
            {
                return true;
            }

            if (ParseExplicitLambda(ps, out ast))
            {
                return true;
            }

            // While AllowTypeCode is pushed, ParseAtom turns code letters into TypeCode nodes and
            // rejects any other one-letter name. So "x > 0" cannot serve as criteria here.
            ps.PushParseFlags(ParseFlags.AllowTypeCode);
            bool parsed = ParseComparison(ps, out ast);
            ps.PopParseFlags();

            if (parsed)
            {
                if (! AllowLiftLambda(ref ast, true,
                        true,
                        true)
                        )
                {
                    return Reject(ps, out ast, startPos);
                }

                return true;
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Left-associative '&amp;' chain whose operands come from the additive level, so "a &amp;
        /// b &amp; c" gives ConcatOp(ConcatOp(a, b), c). Concatenation binds more loosely than +
        /// and -, so "1 + 2 &amp; 3" gives ConcatOp(Add(1, 2), 3).
        /// </summary>
        protected virtual bool ParseConcatenation(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            if (!ParseArithmeticLowest(ps, out ast))
                return Reject(ps, out ast, startPos);

            while (ps.SkipWhite())
            {
                IAstNode right;
                char c = ps.Current;

                switch (c)
                {
                    case '&':

                        if (!ps.AdvanceNextNonWhite() || !ParseArithmeticLowest(ps, out right))
                            return Reject(ps, out ast, startPos);

                        ast = CreateBinaryExpression("ConcatOp", ast, right);
                        break;

                    default:

                        return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Left-associative + and -, so "5 - 2 - 1" gives Subtract(Subtract(5, 2), 1). If a right
        /// operand fails, the whole chain rewinds to its start, so "1 + 2 +" fails as a unit.
        /// </summary>
        protected virtual bool ParseArithmeticLowest(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            if (!ParseArithmeticLow(ps, out ast))
                return Reject(ps, out ast, startPos);

            while (ps.SkipWhite())
            {
                IAstNode right;
                char c = ps.Current;

                switch (c)
                {
                    case '+':

                        if (!ps.AdvanceNextNonWhite() || !ParseArithmeticLow(ps, out right))
                            return Reject(ps, out ast, startPos);

                        ast = CreateBinaryExpression("Add", ast, right);
                        break;

                    case '-':

                        if (!ps.AdvanceNextNonWhite() || !ParseArithmeticLow(ps, out right))
                            return Reject(ps, out ast, startPos);

                        ast = CreateBinaryExpression("Subtract", ast, right);
                        break;

                    default:

                        return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Left-associative * and /, with operands from the power level, so "2 * 3 ^ 2" gives
        /// Multiply(2, Power(3, 2)).
        /// </summary>
        protected virtual bool ParseArithmeticLow(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            if (!ParseArithmeticMedium(ps, out ast))
                return Reject(ps, out ast, startPos);

            while (ps.SkipWhite())
            {
                IAstNode right;
                char c = ps.Current;

                switch (c)
                {
                    case '*':

                        if (!ps.AdvanceNextNonWhite() || !ParseArithmeticMedium(ps, out right))
                            return Reject(ps, out ast, startPos);

                        ast = CreateBinaryExpression("Multiply", ast, right);
                        break;

                    case '/':

                        if (!ps.AdvanceNextNonWhite() || !ParseArithmeticMedium(ps, out right))
                            return Reject(ps, out ast, startPos);

                        ast = CreateBinaryExpression("Divide", ast, right);
                        break;

                    default:

                        return true;
                }
            }

            return true;
        }

        /// <summary>
        /// '^' also folds to the left, so "2 ^ 3 ^ 2" gives Power(Power(2, 3), 2), which is 64, not
        /// 2 raised to 9. Operands may carry a postfix percent, so "50% ^ 2" is Power(Percent(50),
        /// 2).
        /// </summary>
        protected virtual bool ParseArithmeticMedium(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            if (!ParseArithmeticHigh(ps, out ast))
                return Reject(ps, out ast, startPos);

            while (ps.SkipWhite())
            {
                IAstNode right;
                char c = ps.Current;

                switch (c)
                {
                    case '^':

                        if (!ps.AdvanceNextNonWhite() || !ParseArithmeticHigh(ps, out right))
                            return Reject(ps, out ast, startPos);

                        ast = CreateBinaryExpression("Power", ast, right);
                        break;

                    default:

                        return true;
                }
            }

            return true;
        }

        /// <summary>
        /// After the operand, a '%' wraps it in Percent and the method returns at once. Any other
        /// next character returns the operand with the cursor left on that character.
        /// </summary>
        protected virtual bool ParseArithmeticHigh(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            if (ParseArithmeticHighest(ps, out ast))
            {
                while (ps.SkipWhite())
                {
                    char c = ps.Current;

                    switch (c)
                    {
                        case '%':

                            ps.Advance();
                            ast = CreateUnaryExpression("Percent", ast);

                            return true;

                        default:

                            return true;
                    }
                }

                return true;
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Parses a postfix-level operand, or a sign applied to one. The sign is tried only after
        /// ParseRange fails, and a '-' directly before digits is already taken by the literal
        /// regexes. So "-5" is the constant -5, while "-x" and "- 5" give Negate nodes.
        /// </summary>
        protected virtual bool ParseArithmeticHighest(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            if (ParseRange(ps, out ast))
            {
                return true;
            }

            ps.ReturnTo(startPos);

            switch (ps.Current)
            {
                case '+':

                    if (ps.AdvanceNextNonWhite() && ParseRange(ps, out ast))
                    {
                        ast = CreateUnaryExpression("UnaryPlus", ast);
                        return true;
                    }

                    break;

                case '-':

                    if (ps.AdvanceNextNonWhite() && ParseRange(ps, out ast))
                    {
                        ast = CreateUnaryExpression("Negate", ast);
                        return true;
                    }

                    break;
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Parses an atom and at most one postfix form after it. The forms are a ".." slice (only
        /// with AllowSliceRange), ".Name" property access, ":" range, "(args)" call and "[args]"
        /// index. When ".", ".." or ":" does not complete, the method rewinds to just after the
        /// atom and returns the atom alone, leaving those characters for an outer rule. This is how
        /// ":&gt;" and ":?" reach ParseComparison.
        /// </summary>
        protected virtual bool ParseRange(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            if (!ParseAtom(ps, out ast)) return Reject(ps, out ast, startPos);
            ps.SkipWhite();

            // startPos moves past the atom and its whitespace, so later rewinds keep the atom and
            // give back only the postfix text.
            startPos = ps.Position;
            IAstNode atom = ast;

            switch (ps.Current)
            {
                case '.':

                    // Slice forms: "1..3" gives DefineSlice(1, 3), "1..3..5" gives DefineSlice(1,
                    // 3, 5), and "1..*" gives DefineSlice(1, -1), because '*' is stored as the
                    // constant -1.
                    if ((ps.ParseFlags & ParseFlags.AllowSliceRange) == ParseFlags.AllowSliceRange &&
                            ps.LookAhead() == '.')
                    {
                        ps.Advance();

                        if (ps.AdvanceNextNonWhite())
                        {
                            IAstNode startIndex;
                            IAstNode endIndex;

                            if (ps.Current == '*')
                            {
                                ps.Advance();
                                startIndex = CreateConstant(-1);
                            }
                            else if (!ParseAtom(ps, out startIndex)) startIndex = null;

                            if (startIndex != null)
                            {
                                ps.SkipWhite();

                                if (ps.Current == '.' && ps.LookAhead() == '.')
                                {
                                    ps.Advance();

                                    if (ps.AdvanceNextNonWhite() && ParseAtom(ps, out endIndex))
                                    {
                                        ast = CreateTernaryExpression(
                                                "DefineSlice", ast, startIndex, endIndex);

                                        return true;
                                    }

                                    return Reject(ps, out ast, startPos);
                                }
                                else
                                {
                                    ast = CreateBinaryExpression(
                                            "DefineSlice", ast, startIndex);

                                    return true;
                                }
                            }

                            return Reject(ps, out ast, startPos);
                        }
                        else
                        {
                            // ".." at the end of the input keeps the atom and leaves ".."
                            // unconsumed.
                            ast = atom;
                            ps.ReturnTo(startPos);

                            return true;
                        }
                    }

                    // Without the slice flag, a single dot must be followed by a property name:
                    // "x.Name" gives GetProperty(x, Name). ".Count" arrives here often, since the
                    // identifier rules strip it from names; other dotted names stay one
                    // identifier.
                    if (ps.AdvanceNextNonWhite() && ParseProperty(ps, out IAstNode property))
                    {
                        ast = CreateBinaryExpression("GetProperty", ast, property);
                        return true;
                    }

                    ast = atom;
                    ps.ReturnTo(startPos);

                    return true;

                case ':':

                    // Builds a range between atoms, which allows spaces as in "A1 : B2". Two local
                    // cells merge into one range reference, and anything else becomes a Range
                    // node. If no atom follows, the cursor returns to ':' so ":>" and ":?" can
                    // still be read.
                    if (ps.AdvanceNextNonWhite() && ParseAtom(ps, out IAstNode rangeRightExp))
                    {
                        ast = CreateRange(ast, rangeRightExp);
                        return true;
                    }

                    ast = atom;
                    ps.ReturnTo(startPos);

                    return true;

                case '(': // Lambda call with "("-style arguments

                    // Handles a call on an atom that did not take its own argument list in
                    // ParseAtom. For example, "(x -> x + 1)(2)" gives CallLambda(Paren(...), 2).
                    if (!ParseArguments(ps, out IAstNode lambdaFunctionArgs))
                        return Reject(ps, out ast, startPos);

                    ast = CreateLambdaFunctionCall(ast, lambdaFunctionArgs);
                    return true;

                case '[': // Indexing with "["-style arguments

                    // "xs[2]" gives Indexer(xs, 2), and slice arguments are allowed inside the
                    // brackets.
                    if (!ParseIndexArguments(ps, out IAstNode indexingArgs))
                        return Reject(ps, out ast, startPos);

                    ast = CreateIndexFunctionCall(ast, indexingArgs);
                    return true;
            }

            return true;
        }

        /// <summary>
        /// Tries, in order: range reference, cell reference, identifier-led forms, bracketed or
        /// quoted form and sheet references, literals, a parenthesized expression and a bracketed
        /// expression list. Range comes before cell because a range also begins with a cell.
        /// Identifiers come before literals, so bare true and false are read on the identifier
        /// path.
        /// </summary>
        protected virtual bool ParseAtom(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            // The regex is only a probe. ParseRangeRef does the real reading, and if it fails the
            // cell and identifier paths are still tried.
            if (_mayBeRangeRef.IsMatch(ps.Text, ps.Position))
            {
                if (ParseRangeRef(ps, out ast))
                {
                    return true;
                }
            }

            if (_mayBeCellRef.IsMatch(ps.Text, ps.Position))
            {
                if (ParseCellRef(ps, out ast))
                {
                    return true;
                }
            }

            Match m = _isIdentifier.Match(ps.Text, ps.Position);

            if (m.Success)
            {
                // StripProperty drops a trailing ".Count" and only the stripped length is
                // consumed. So "list.Count" reads "list" here, and ParseRange turns ".Count" into
                // GetProperty.
                string n = StripProperty(m.Value);

                // A date literal, d"...".

                if (n == "d" && ps.LookAhead() == '"')
                {
                    // Nothing has been consumed yet, so ParseLiteral sees the 'd' itself and reads
                    // d"..." as a date.
                    if (ParseLiteral(ps, out ast)) return true;
                    return Reject(ps, out ast, startPos);
                }

                ps.ConsumeThenSkipWhite(n.Length);

                // "_" is the implicit-lambda placeholder. It is checked before the type-code
                // block, so it stays a name even while type codes are enabled.
                if (n == "_")
                {
                    ast = CreateReference(new AstSimpleNameReference { Name = n });
                    return true;
                }

                // Reduce one-character match lambda criteria type codes, when allowed.

                if ((ps.ParseFlags & ParseFlags.AllowTypeCode) == ParseFlags.AllowTypeCode
                        && n.Length == 1)
                {
                    char c = n[0];

                    switch (c)
                    {
                        case 'A': case 'B': case 'D': case 'E':

                        case 'b': case 'c': case 'd': case 'e': case 'g':
                        case 'i': case 'n': case 'p': case 'u': case 'z':

                        case 'L': case 'N':

                        case 'T':

                            ast = CreateUnaryExpression("TypeCode",
                                    CreateConstant(Variant.CreateAppDefinedValue(
                                    AppTypeTypeCode, n)));

                            return true;
                    }

                    // With AllowTypeCode on, any other one-letter name fails the atom.
                    return Reject(ps, out ast, startPos);
                }

                // Parse a function, and identifier followed by "!Reference" or identifier
                // followed by "(args)".

                switch (ps.Current)
                {
                    // Handles forms such as "Sheet1!A1" or "Sheet1!Total". The name before '!'
                    // becomes FormOrSheet with an empty Form, and PromoteReference turns the local
                    // cell, range or name into its qualified form.
                    case '!':

                        if (!ps.AdvanceNextNonWhite()) return Reject(ps, out ast, startPos);
                        if (!ParseLocalReference(ps, out IAstNode binderReference))
                            return Reject(ps, out ast, startPos);

                        string formOrSheet = n;
                        string form = string.Empty;
                        AstReferenceNode localRef = (AstReferenceNode)binderReference;

                        if (PromoteReference(out ast, localRef, formOrSheet, form)) return true;

                        return Reject(ps, out ast, startPos);

                    // "f(a, b)" gives a function node named f with the arguments as children.
                    // "f()" gives no children, because ParseArguments returns null for it.
                    case '(':

                        if (!ParseArguments(ps, out IAstNode args))
                            return Reject(ps, out ast, startPos);

                        ast = CreateFunction(n, args);
                        return true;

                    default:

                        // true and false match in any letter case; any other name becomes a simple
                        // name reference.
                        if (n.Equals("true", StringComparison.InvariantCultureIgnoreCase))
                        {
                            ast = CreateConstant(true);
                            return true;
                        }

                        if (n.Equals("false", StringComparison.InvariantCultureIgnoreCase))
                        {
                            ast = CreateConstant(false);
                            return true;
                        }

                        ast = CreateReference(new AstSimpleNameReference { Name = n });
                        return true;
                }
            }

            // Covers bracketed or quoted qualifiers such as "[Form]Sheet!A1" or "'My Sheet'!A1".
            if (ParseNonLocalReference(ps, out ast))
            {
                return true;
            }

            if (ParseLiteral(ps, out ast))
            {
                // A number before '!' names a sheet: "2!A1" qualifies A1 with the number's string
                // form.
                if ((ps.Current == '!') && (ast.ConstantValue.Value).IsNumeric)
                {
                    if (!ps.AdvanceNextNonWhite()) return Reject(ps, out ast, startPos);

                    if (!ParseLocalReference(ps, out IAstNode binderReference))
                        return Reject(ps, out ast, startPos);

                    string formOrSheet = ast.ConstantValue.Value.AsString;
                    string form = string.Empty;
                    AstReferenceNode localRef = (AstReferenceNode)binderReference;

                    if (PromoteReference(out ast, localRef, formOrSheet, form)) return true;
                }

                return true;
            }

            // "(expr)" is kept as a Paren node rather than unwrapped, so the tree records the
            // grouping.
            if (ps.Current == '(')
            {
                ps.AdvanceNextNonWhite();

                if (!ParseExpression(ps, out ast)) return Reject(ps, out ast, startPos);
                ps.SkipWhite();

                if (ps.Current == ')')
                {
                    ps.AdvanceNextNonWhite();
                    ast = CreateUnaryExpression("Paren", ast);
                    return true;
                }

                return Reject(ps, out ast, startPos);
            }

            // Reached only for mixed lists such as "[a, b + 1]". ParseLiteral has already tried a
            // literal list, so "[1, 2]" becomes a constant before this point.
            if (ParseExpressionList(ps, out ast))
            {
                return true;
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Removes only a final ".Count" segment. "a.b.Count" gives "a.b", while "a.Length" stays
        /// whole.
        /// </summary>
        private string StripProperty(string text)
        {
            int finalDot = text.LastIndexOf('.');
            if (finalDot == -1) return text;

            string prop = text.Substring(finalDot + 1);
            switch (prop)
            {
                case "Count": return text.Substring(0, finalDot);
                default: return text;
            }
        }

        /// <summary>
        /// Property names are stored as constants tagged AppTypePropertyName, so they are not
        /// mistaken for string values or name references.
        /// </summary>
        protected virtual bool ParseProperty(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;
            Match m = _isProperty.Match(ps.Text, ps.Position);

            if (m.Success)
            {
                ast = CreateConstant(Variant.CreateAppDefinedValue(
                        AppTypePropertyName, Variant.Create(m.Value)));

                ps.ConsumeThenSkipWhite(m.Length);
                return true;
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Produces a string constant, not a reference. ParseLambdaArgs keeps it as a constant, and
        /// ParseLocalReference turns it into a name. Only the length after StripProperty is
        /// consumed, so a trailing ".Count" stays in the input.
        /// </summary>
        protected virtual bool ParseIdentifier(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;
            Match m = _isIdentifier.Match(ps.Text, ps.Position);

            if (m.Success)
            {
                string captured = StripProperty(m.Value);
                ast = CreateConstant(captured);
                ps.ConsumeThenSkipWhite(captured.Length);

                return true;
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Uses the wider pattern, so names such as "[3rd]" are accepted. It returns a simple name
        /// reference holding the full match, with no ".Count" stripping.
        /// </summary>
        protected virtual bool ParseIdentifierEx(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;
            Match m = _isIdentifierEx.Match(ps.Text, ps.Position);

            if (m.Success)
            {
                ast = CreateReference(new AstSimpleNameReference { Name = m.Value });
                ps.ConsumeThenSkipWhite(m.Length);

                return true;
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Builds a List function node from comma-separated expressions in brackets. "[]" gives an
        /// empty list, while "[,a]", "[a,,b]" and "[a b]" fail. Unlike ParseLiteralList, the items
        /// may be any expression.
        /// </summary>
        protected virtual bool ParseExpressionList(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            if (ps.Current != '[') return Reject(ps, out ast, startPos);
            ps.AdvanceNextNonWhite();

            AstNodeList expressions = new AstNodeList();
            bool hasExpression = false;

            while (ps.SkipWhite())
            {
                char c = ps.Current;

                switch (c)
                {
                    case ',':

                        if (!hasExpression) return Reject(ps, out ast, startPos);
                        hasExpression = false;

                        ps.Advance();
                        continue;

                    case ']':

                        ps.Advance();
                        ast = CreateFunction("List", expressions);
                        return true;
                }

                if (hasExpression) return Reject(ps, out ast, startPos);
                hasExpression = true;

                if (!ParseExpression(ps, out ast)) return Reject(ps, out ast, startPos);

                expressions.Add(ast);
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Make "[1, 2, "Three"]" into a single literal List node.
        /// </summary>
        /// <remarks>
        /// <para>This method started out as a copy of ParseExpressionList(), and was then changed
        /// to do what's required here.</para>
        /// </remarks>
        protected virtual bool ParseLiteralList(ParseState ps, out IAstNode ast, bool isLiteralParamList)
        {
            // Each item must be a literal, or a literal parameter when isLiteralParamList is set.
            // The items' Variant values are collected and the whole list becomes one constant, so
            // [1, "a", #N/A!] is a single constant of three values. "[1, x]" fails here, which
            // lets ParseAtom fall back to ParseExpressionList.
            int startPos = ps.Position;

            if (ps.Current != '[') return Reject(ps, out ast, startPos);
            ps.AdvanceNextNonWhite();

            var expressions = new System.Collections.Generic.List<Variant>();

            if (ps.Current == ']')
            {
                ps.Advance();
                ast = CreateConstant(Variant.Create(expressions));
                return true;
            }

            bool hasExpression = false;

            while (ps.SkipWhite())
            {
                char c = ps.Current;

                switch (c)
                {
                    case ',':

                        if (!hasExpression) return Reject(ps, out ast, startPos);
                        hasExpression = false;

                        ps.Advance();
                        continue;

                    case ']':

                        ps.Advance();
                        ast = CreateConstant(Variant.Create(expressions));
                        return true;
                }

                if (hasExpression) return Reject(ps, out ast, startPos);
                hasExpression = true;

                if (isLiteralParamList)
                {
                    if (!ParseLiteralParam(ps, out ast)) return Reject(ps, out ast, startPos);
                }
                else
                {
                    if (!ParseLiteral(ps, out ast)) return Reject(ps, out ast, startPos);
                }

                // The cast relies on CreateConstant producing an AstConstantNode; an override that
                // returns another node type would break it.
                expressions.Add(((AstConstantNode)ast).ConstantValue.Value);
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Reads "(a, b)" into an AstNodeList and fills empty slots with Unset constants: "(a,)"
        /// gives [a, Unset], "(, b)" gives [Unset, b], and "(,)" gives [Unset, Unset]. "()" returns
        /// true with a null list, which CreateFunction and CreateLambdaFunctionCall treat as no
        /// arguments. Two expressions with no comma between them fail.
        /// </summary>
        protected virtual bool ParseArguments(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            if (ps.Current != '(') return Reject(ps, out ast, startPos);
            ps.AdvanceNextNonWhite();

            AstNodeList expressions = new AstNodeList();
            IAstNode expression = null;

            // hasExpression means an expression has been parsed but not yet added. hasArgument
            // means the last token was a comma, so a closing ')' still adds a trailing Unset.
            bool hasExpression = false;
            bool hasArgument = false;

            while (ps.SkipWhite())
            {
                char c = ps.Current;

                switch (c)
                {
                    case ')':

                        ps.Advance();

                        if (hasExpression)
                        {
                            expressions.Add(expression);
                            ast = expressions;
                            return true;
                        }

                        if (hasArgument)
                        {
                            expressions.Add(CreateConstant(Variant.UnsetValue));
                            ast = expressions;
                            return true;
                        }

                        ast = null;
                        return true;

                    case ',':

                        ps.Advance();

                        if (hasExpression)
                        {
                            expressions.Add(expression);
                            hasExpression = false;
                            hasArgument = true;
                        }
                        else
                        {
                            // An empty slot before this comma is filled with Unset. A leading
                            // comma also marks that an argument was seen.
                            expressions.Add(CreateConstant(Variant.UnsetValue));
                            hasArgument = true;
                        }
                        break;

                    default:

                        if (hasExpression) return Reject(ps, out ast, startPos);

                        if (!ParseExpression(ps, out expression)) return Reject(ps, out ast, startPos);

                        hasExpression = true;
                        hasArgument = false;
                        break;
                }
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Each index argument is a full expression parsed with AllowSliceRange, so "m[1..3, 2]"
        /// yields a DefineSlice and a plain index. A lone '*' becomes DefineSlice(1, -1). "[]"
        /// gives an empty list, and leading, doubled or missing commas fail.
        /// </summary>
        protected virtual bool ParseIndexArguments(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            if (ps.Current != '[') return Reject(ps, out ast, startPos);
            ps.AdvanceNextNonWhite();

            AstNodeList indexingArgs = new AstNodeList();
            bool hasIndexStartArg = false;

            while (ps.SkipWhite())
            {
                IAstNode expression = null;
                char c = ps.Current;

                switch (c)
                {
                    case ',':

                        if (!hasIndexStartArg) return Reject(ps, out ast, startPos);
                        hasIndexStartArg = false;

                        ps.Advance();
                        continue;

                    case ']':

                        ps.Advance();
                        ast = indexingArgs;
                        return true;

                    case '*':

                        if (hasIndexStartArg) return Reject(ps, out ast, startPos);
                        indexingArgs.Add(CreateBinaryExpression("DefineSlice", CreateConstant(1), CreateConstant(-1)));
                        hasIndexStartArg = true;

                        ps.Advance();
                        continue;
                }

                if (hasIndexStartArg) return Reject(ps, out ast, startPos);
                hasIndexStartArg = true;

                // The flag covers this one argument only and is popped before the result is
                // checked, so a failure never leaves it set.
                ps.PushParseFlags(ParseFlags.AllowSliceRange);
                bool parsed = ParseExpression(ps, out expression);
                ps.PopParseFlags();

                if (!parsed) return Reject(ps, out ast, startPos);
                indexingArgs.Add(expression);
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Parse a range reference, a cell reference or a simple name reference.
        /// </summary>
        protected virtual bool ParseLocalReference(ParseState ps, out IAstNode ast)
        {
            // Uses the same probe order as ParseAtom. A plain identifier's string constant is
            // rebuilt as a simple name reference so that PromoteReference can qualify it.
            int startPos = ps.Position;

            if (_mayBeRangeRef.IsMatch(ps.Text, ps.Position))
            {
                if (ParseRangeRef(ps, out ast))
                {
                    return true;
                }
            }

            if (_mayBeCellRef.IsMatch(ps.Text, ps.Position))
            {
                if (ParseCellRef(ps, out ast))
                {
                    return true;
                }
            }

            if (ParseIdentifier(ps, out ast))
            {
                ast = CreateReference(new AstSimpleNameReference
                        { Name = (ast.ConstantValue.Value).AsString });

                return true;
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Handles qualifiers that begin with '[' or a quote. "[Form]!A1" sets only Form, and
        /// "[Form]Sheet!A1" sets Form and FormOrSheet. "'Sheet name'!A1" sets FormOrSheet, and
        /// "'[Form]Sheet name'!A1" sets both. Anything else, such as "[x]" with no '!', fails, so
        /// ParseAtom can try the literal and list forms next.
        /// </summary>
        protected virtual bool ParseNonLocalReference(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            if (ps.Current == '[')
            {
                if (!ps.AdvanceNextNonWhite()) return Reject(ps, out ast, startPos);

                if (!ParseIdentifierEx(ps, out IAstNode formNode))
                    return Reject(ps, out ast, startPos);

                // The closing bracket must come right after the name, so an argument list such as
                // "[1, 2]" fails here.
                if (!ps.SkipWhiteConsumeThenSkipWhite(']')) return Reject(ps, out ast, startPos);

                if (ps.Current == '!')
                {
                    if (!ps.AdvanceNextNonWhite() || !ParseLocalReference(ps, out IAstNode refOfBinder))
                        return Reject(ps, out ast, startPos);

                    // formNode came from ParseIdentifierEx, which always builds a simple name
                    // reference, so these casts hold.
                    string formName = ((AstSimpleNameReference)
                            ((AstReferenceNode)formNode).ReferenceValue).Name;

                    string formOrSheetName = string.Empty;
                    AstReferenceNode localRef = (AstReferenceNode)refOfBinder;

                    if (PromoteReference(out ast, localRef, formOrSheetName, formName))
                        return true;

                    return Reject(ps, out ast, startPos);
                }

                if (!ParseIdentifierEx(ps, out IAstNode sheetNode))
                    return Reject(ps, out ast, startPos);

                ps.SkipWhite();

                if (ps.Current != '!')
                    return Reject(ps, out ast, startPos);

                if (!ps.AdvanceNextNonWhite() || !ParseLocalReference(ps, out IAstNode refOfBinder2))
                    return Reject(ps, out ast, startPos);

                string formName2 = ((AstSimpleNameReference)
                        ((AstReferenceNode)formNode).ReferenceValue).Name;

                string formOrSheetName2 = ((AstSimpleNameReference)
                        ((AstReferenceNode)sheetNode).ReferenceValue).Name;

                AstReferenceNode localRef2 = (AstReferenceNode)refOfBinder2;

                if (PromoteReference(out ast, localRef2, formOrSheetName2, formName2))
                    return true;

                return Reject(ps, out ast, startPos);
            }

            if (ps.Current == '\'') // Quoted string of simple identifiers or bracketed identifiers
            {
                // Whitespace after the opening quote is skipped, so it never becomes part of the
                // name.
                if (!ps.AdvanceNextNonWhite()) return Reject(ps, out ast, startPos);

                if (ps.Current == '[')
                {
                    // The form name runs from just after '[' to the first ']', with no escaping.
                    // For example, "'[Book]Data'!B2" gives Form "Book" and FormOrSheet "Data".
                    int formEnd = ps.Text.IndexOf(']', ps.Position);
                    if (formEnd < 0) return Reject(ps, out ast, startPos);

                    string form = ps.Text.Substring(ps.Position + 1, formEnd - ps.Position - 1);
                    ps.ReturnTo(formEnd + 1); // Move past ']'

                    int stringEnd = 0;

                    // Finds the closing quote and steps over doubled quotes, so "'It''s'!A1" does
                    // not stop at the inner pair. The name is the text between, taken as written.
                    // stringEnd stays zero when no closing quote exists, which leads to rejection.
                    for (int i = ps.Position; i < ps.Text.Length; ++i)
                    {
                        if (ps.Text[i] == '\'')
                        {
                            if (((i < ps.Text.Length - 1) && ps.Text[i + 1] == '\''))
                            {
                                ++i; // Push to second "'" in "''", rest of loop will push to next char.
                            }
                            else
                            {
                                stringEnd = i;
                                break;
                            }
                        }
                    }

                    if (stringEnd > 0)
                    {
                        string formOrSheet = ps.Text.Substring(ps.Position, stringEnd - ps.Position);
                        ps.ReturnTo(stringEnd); // Move past this string of chars (leaves us current on closing "'")

                        ps.AdvanceNextNonWhite();

                        if (ps.Current != '!')
                        {
                            return Reject(ps, out ast, startPos);
                        }

                        if (!ps.AdvanceNextNonWhite() || !ParseLocalReference(ps, out IAstNode refOfBinder))
                        {
                            return Reject(ps, out ast, startPos);
                        }

                        AstReferenceNode localRef = (AstReferenceNode)refOfBinder;

                        if (PromoteReference(out ast, localRef, formOrSheet, form))
                        {
                            return true;
                        }

                        return Reject(ps, out ast, startPos);
                    }
                }
                else
                {
                    int stringEnd = 0;

                    for (int i = ps.Position; i < ps.Text.Length; ++i)
                    {
                        if (ps.Text[i] == '\'')
                        {
                            if (((i < ps.Text.Length - 1) && ps.Text[i + 1] == '\''))
                            {
                                ++i; // Push to second "'" in "''", rest of loop will push to next char.
                            }
                            else
                            {
                                stringEnd = i;
                                break;
                            }
                        }
                    }

                    if (stringEnd > 0)
                    {
                        // "'My Sheet'!A1" gives FormOrSheet "My Sheet" with an empty Form.
                        string formOrSheet = ps.Text.Substring(ps.Position, stringEnd - ps.Position);
                        ps.ReturnTo(stringEnd); // Move past this string of chars (leaves us current on closing "'")

                        ps.AdvanceNextNonWhite();

                        if (ps.Current != '!')
                        {
                            return Reject(ps, out ast, startPos);
                        }

                        if (!ps.AdvanceNextNonWhite() || !ParseLocalReference(ps, out IAstNode refOfBinder))
                        {
                            return Reject(ps, out ast, startPos);
                        }

                        string form = string.Empty;

                        AstReferenceNode localRef = (AstReferenceNode)refOfBinder;

                        if (PromoteReference(out ast, localRef, formOrSheet, form))
                        {
                            return true;
                        }

                        return Reject(ps, out ast, startPos);
                    }
                }
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Turn this reference into a local name with form name, or a cell, range, etc.
        /// </summary>
        protected virtual bool PromoteReference(out IAstNode ast, AstReferenceNode localRef,
                string formOrSheet, string form)
        {
            // Copies the cell or cells from a local reference into its qualified counterpart with
            // the given FormOrSheet and Form, either of which may be empty. A local cell becomes
            // an AstCellReference, a local range an AstRangeReference, and a simple name an
            // AstNameReference. Any other reference kind returns false with a null tree.
            if (localRef.ReferenceValue is AstLocalCellReference)
            {
                AstCellReference promotedRef = new AstCellReference
                {
                    Cell = (localRef.ReferenceValue as AstLocalCellReference).Cell,
                    FormOrSheet = formOrSheet,
                    Form = form
                };

                ast = new AstReferenceNode(promotedRef);
                return true;
            }

            if (localRef.ReferenceValue is AstLocalRangeReference)
            {
                AstRangeReference promotedRef = new AstRangeReference
                {
                    Cell1 = (localRef.ReferenceValue as AstLocalRangeReference).Cell1,
                    Cell2 = (localRef.ReferenceValue as AstLocalRangeReference).Cell2,
                    FormOrSheet = formOrSheet,
                    Form = form
                };

                ast = new AstReferenceNode(promotedRef);
                return true;
            }

            if (localRef.ReferenceValue is AstSimpleNameReference)
            {
                AstNameReference promotedRef = new AstNameReference
                {
                    Name = (localRef.ReferenceValue as AstSimpleNameReference).Name,
                    FormOrSheet = formOrSheet,
                    Form = form
                };

                ast = new AstReferenceNode(promotedRef);
                return true;
            }

            ast = null;
            return false;
        }

        protected virtual bool ParseCellRef(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            // StringToRef reads the reference starting at startPos and moves that index past it
            // through ref. ReturnTo then puts the cursor there without skipping whitespace, which
            // callers such as ParseRange do themselves.
            if (MatrixReferenceParser.StringToRef(ps.Text, ref startPos,
                    out MatrixPos pos, out bool rowAbsolute, out bool columnAbsolute))
            {
                ps.ReturnTo(startPos);

                // Both absolute flags and the row and column come from StringToRef, so the '$'
                // markers written in the text are kept on the node.
                AstLocalCellReference cellRef = new AstLocalCellReference();
                cellRef.Cell.RowIsAbsolute = rowAbsolute;
                cellRef.Cell.ColumnIsAbsolute = columnAbsolute;
                cellRef.Cell.Row = pos.Row;
                cellRef.Cell.Column = pos.Column;

                ast = CreateReference(cellRef);

                return true;
            }

            return Reject(ps, out ast, startPos);
        }

        protected virtual bool ParseRangeRef(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;

            // Same as ParseCellRef but for "A1:B2". Each corner keeps its own absolute flags and
            // becomes Cell1 or Cell2 of a local range reference.
            if (MatrixReferenceParser.StringToRef(ps.Text, ref startPos,
                    out MatrixRange range,
                    out bool rowAbsolute1, out bool columnAbsolute1,
                    out bool rowAbsolute2, out bool columnAbsolute2, false))
            {
                ps.ReturnTo(startPos);

                AstLocalRangeReference rangeRef = new AstLocalRangeReference();

                rangeRef.Cell1.RowIsAbsolute = rowAbsolute1;
                rangeRef.Cell1.ColumnIsAbsolute = columnAbsolute1;
                rangeRef.Cell1.Row = range.Row1;
                rangeRef.Cell1.Column = range.Column1;

                rangeRef.Cell2.RowIsAbsolute = rowAbsolute2;
                rangeRef.Cell2.ColumnIsAbsolute = columnAbsolute2;
                rangeRef.Cell2.Row = range.Row2;
                rangeRef.Cell2.Column = range.Column2;

                ast = CreateReference(rangeRef);

                return true;
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Tries decimal, integer and true or false first, then chooses by the first character. The
        /// choices are a double-quoted string, '#' error and special values, d"..." dates,
        /// single-quoted format strings with optional [params], literal lists and {regex}. Decimal
        /// comes before integer so "1.5" is not cut at the dot.
        /// </summary>
        protected virtual bool ParseLiteral(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;
            Match m;

            m = _isDouble.Match(ps.Text, ps.Position);

            if (m.Success)
            {
                ast = CreateConstant(Variant.Create(double.Parse(m.Value, CultureInfo.InvariantCulture)));
                ps.ConsumeThenSkipWhite(m.Length);

                return true;
            }

            m = _isInteger.Match(ps.Text, ps.Position);

            if (m.Success)
            {
                // int.TryParse fails for values outside the Int32 range, and those become doubles,
                // so "3000000000" is stored as 3E9 rather than rejected.
                ast = int.TryParse(m.Value, out int intValue)
                        ? CreateConstant(Variant.Create(intValue))
                        : CreateConstant(Variant.Create(double.Parse(m.Value, CultureInfo.InvariantCulture)));
                ps.ConsumeThenSkipWhite(m.Length);

                return true;
            }

            // true and false match in any case here. ParseAtom reads bare true and false on its
            // identifier path first, so this branch mostly serves literal lists.
            if (ps.ConsumeMatching("true", StringComparison.InvariantCultureIgnoreCase))
            {
                ast = CreateConstant(Variant.Create(true));
                return true;
            }

            if (ps.ConsumeMatching("false", StringComparison.InvariantCultureIgnoreCase))
            {
                ast = CreateConstant(Variant.Create(false));
                return true;
            }

            string str_aStringStr;
            DateTime datetime;

            switch (ps.Current)
            {
                case '"':

                    if (ParseString(ps, '"', out str_aStringStr))
                    {
                        ast = CreateConstant(str_aStringStr);
                        return true;
                    }
                    return Reject(ps, out ast, startPos);

                case '#':

                    // Each error literal becomes an app-defined value tagged AppTypeErrorValue
                    // carrying its own text, so the kind of error is kept. Matching ignores case,
                    // and an unknown '#' word fails.
                    if (ps.ConsumeMatching("#Empty", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ast = CreateConstant(Variant.EmptyValue);
                        return true;
                    }

                    if (ps.ConsumeMatching("#Unset", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ast = CreateConstant(Variant.UnsetValue);
                        return true;
                    }

                    if (ps.ConsumeMatching("#Null!", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ast = CreateConstant((Variant)AppDefinedValue.Create<Variant>(AppTypeErrorValue, "#Null!"));
                        return true;
                    }

                    if (ps.ConsumeMatching("#Div/0!", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ast = CreateConstant((Variant)AppDefinedValue.Create<Variant>(AppTypeErrorValue, "#Div/0!"));
                        return true;
                    }

                    if (ps.ConsumeMatching("#Value!", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ast = CreateConstant((Variant)AppDefinedValue.Create<Variant>(AppTypeErrorValue, "#Value!"));
                        return true;
                    }

                    if (ps.ConsumeMatching("#Ref!", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ast = CreateConstant((Variant)AppDefinedValue.Create<Variant>(AppTypeErrorValue, "#Ref!"));
                        return true;
                    }

                    if (ps.ConsumeMatching("#Name!", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ast = CreateConstant((Variant)AppDefinedValue.Create<Variant>(AppTypeErrorValue, "#Name!"));
                        return true;
                    }

                    if (ps.ConsumeMatching("#Num!", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ast = CreateConstant((Variant)AppDefinedValue.Create<Variant>(AppTypeErrorValue, "#Num!"));
                        return true;
                    }

                    if (ps.ConsumeMatching("#N/A!", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ast = CreateConstant((Variant)AppDefinedValue.Create<Variant>(AppTypeErrorValue, "#N/A!"));
                        return true;
                    }

                    return Reject(ps, out ast, startPos);

                case 'd':

                    // 'd' starts a date only when a double quote follows. DateTime.TryParse uses
                    // the current culture (null provider), RoundtripKind keeps the kind given by a
                    // trailing Z or offset, and NoCurrentDateDefault gives a time-only string the
                    // minimum date instead of today's. Text that does not parse as a date fails.
                    if (ps.LookAhead() == '"')
                    {
                        ps.Advance();

                        if (ParseString(ps, '"', out str_aStringStr) && DateTime.TryParse(
                                str_aStringStr,
                                null,
                                DateTimeStyles.RoundtripKind | DateTimeStyles.NoCurrentDateDefault,
                                out datetime))
                        {
                            ast = CreateConstant(datetime);
                            return true;
                        }
                    }

                    return Reject(ps, out ast, startPos);

                case '\'':

                    string lit;

                    // 'fmt' becomes a format-string constant. A '[' directly after the closing
                    // quote adds a parameter list through ParseLiteralParameters, as in '0.00'[2];
                    // with a space before '[', no list is read.
                    if (ParseString(ps, '\'', out lit))
                    {
                        ast = CreateFormatString(lit);

                        if (ps.Current == '[')
                        {
                            if (ParseLiteralParameters(ps, ref ast))
                            {
                                return true;
                            }

                            return Reject(ps, out ast, startPos);
                        }

                        return true;
                    }

                    return Reject(ps, out ast, startPos);

                case '[':

                    if (ParseLiteralList(ps, out ast, false))
                    {
                        return true;
                    }

                    return Reject(ps, out ast, startPos);

                case '{':

                    if (ParseRegularExpression(ps, out ast))
                    {
                        return true;
                    }
                    return Reject(ps, out ast, startPos);
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Reads one parameter item. Numbers always become doubles, even whole ones, unlike
        /// ParseLiteral, and bare words are kept as plain strings. A quoted string is stored with a
        /// leading double-quote character, so in [2, x, "s"] the last item is the two characters
        /// '"' and 's' and stays distinct from a bare word s.
        /// </summary>
        protected virtual bool ParseLiteralParam(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;
            Match m;

            m = _isDouble.Match(ps.Text, ps.Position);

            if (m.Success)
            {
                ast = CreateConstant(Variant.Create(double.Parse(m.Value, CultureInfo.InvariantCulture)));
                ps.ConsumeThenSkipWhite(m.Length);

                return true;
            }

            m = _isInteger.Match(ps.Text, ps.Position);

            if (m.Success)
            {
                ast = CreateConstant(Variant.Create(double.Parse(m.Value, CultureInfo.InvariantCulture)));
                ps.ConsumeThenSkipWhite(m.Length);

                return true;
            }

            m = _isIdentifierEx.Match(ps.Text, ps.Position);

            if (m.Success)
            {
                ast = CreateConstant(m.Value);
                ps.ConsumeThenSkipWhite(m.Length);

                return true;
            }

            if (ps.Current == '"')
            {
                if (ParseString(ps, '"', out string str))
                {
                    ast = CreateConstant("\"" + str);
                    return true;
                }

                return Reject(ps, out ast, startPos);
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Expects ast to be an app-defined constant, such as a format string or regular
        /// expression, with the cursor on '['. It reads the parameter list and rebuilds the
        /// constant with the same app type number. The inner value becomes an enhanced value
        /// pairing the original with the list. On failure Reject sets ast to null.
        /// </summary>
        protected virtual bool ParseLiteralParameters(ParseState ps, ref IAstNode ast)
        {
            int startPos = ps.Position;

            if (!ParseLiteralList(ps, out IAstNode literalParams, true))
                return Reject(ps, out ast, startPos);

            if ((ast.NodeType != AstNodeType.Constant) || (!ast.ConstantValue.Value.IsAppDefinedValue))
                return Reject(ps, out ast, startPos);

            AppDefinedValue<Variant> val = ast.ConstantValue.Value.AsAppDefinedValue;

            ast = CreateConstant(Variant.CreateAppDefinedValue(
                    val.AppTypeNum, Variant.CreateEnhancedValue(val.Value, literalParams.ConstantValue.Value)));

            return true;
        }

        /// <summary>
        /// Tags the text with AppTypeFormatString, so ParseLiteralParameters can later attach
        /// parameters to it.
        /// </summary>
        protected virtual IAstNode CreateFormatString(string formatString)
        {
            return CreateConstant(Variant.CreateAppDefinedValue(AppTypeFormatString,
                    Variant.Create(formatString)));
        }

        /// <summary>
        /// Reads "{...}" with balanced braces and keeps the inner text as written, so "{a{2}b}"
        /// gives "a{2}b" as nesting goes 1, 2, 1, 0. A backslash stops the next brace from
        /// counting, so "{a\}}" gives "a\}". A "[params]" list directly after the closing brace is
        /// attached. If the braces never balance, the parse fails.
        /// </summary>
        protected virtual bool ParseRegularExpression(ParseState ps, out IAstNode ast)
        {
            int startPos = ps.Position;
            if (ps.Current != '{') return Reject(ps, out ast, startPos);

            int nesting = 1;
            bool escaping = false;
            int end = 0;

            ps.Advance();
            int str_Start = ps.Position;

            for (int pos = ps.Position; pos < ps.Text.Length; ++pos)
            {
                char c = ps.Text[pos];

                if (c == '\\')
                {
                    escaping = true;
                }
                else if (c == '{')
                {
                    if (!escaping)
                    {
                        ++nesting;
                    }
                    else escaping = false;
                }
                else if (c == '}')
                {
                    if (!escaping)
                    {
                        --nesting;
                        if (nesting == 0) end = pos;
                    }
                    else escaping = false;
                }
                else escaping = false;

                if (end > 0)
                {
                    string regexp = ps.Text.Substring(str_Start, end - str_Start);
                    // The cursor moves past the closing brace, and the '[' check below looks at
                    // that character with no whitespace skipped.
                    ps.ReturnTo(end + 1);

                    ast = CreateConstant(Variant.CreateAppDefinedValue(
                    AppTypeRegularExpression, Variant.Create(regexp)));

                    if ((ps.Current != '[') || ParseLiteralParameters(ps, ref ast)) return true;
                    return Reject(ps, out ast, startPos);
                }
            }

            return Reject(ps, out ast, startPos);
        }

        /// <summary>
        /// Reads the text between quote characters starting at the cursor; a doubled quote inside
        /// stands for one literal quote, so 'it''s' gives it's. The cursor ends just past the
        /// closing quote with no whitespace skipped. The method returns false with an empty result
        /// when the cursor is not on quote or no closing quote is found.
        /// </summary>
        protected virtual bool ParseString(ParseState ps, char quote, out string result)
        {
            if (ps.Current != quote)
            {
                result = string.Empty;
                return false;
            }

            ps.Advance();
            int doubledQuotes = 0;
            bool hasDoubledQuotes = false;

            for (int pos = ps.Position; pos < ps.Text.Length; ++pos)
            {
                if (ps.Text[pos] == quote)
                {
                    if ((pos < ps.Text.Length - 1) && (ps.Text[pos + 1] == quote))
                    {
                        hasDoubledQuotes = true;
                        ++pos;
                    }
                    else
                    {
                        // doubledQuotes holds the index of the closing quote. Once found it is
                        // above zero, because the opening quote comes before it, so zero means no
                        // closing quote was found.
                        doubledQuotes = pos;
                        break;
                    }
                }
            }

            if (doubledQuotes > 0)
            {
                string str = ps.Text.Substring(ps.Position,
                        doubledQuotes - ps.Position);

                ps.ReturnTo(doubledQuotes + 1);

                // The unescaping pass runs only when a doubled quote was seen, so most strings
                // skip the copy.
                if (hasDoubledQuotes)
                {
                    str = StripEscapedQuote(str, quote);
                }

                result = str;
                return true;
            }

            result = string.Empty;
            return false;
        }

        /// <summary>
        /// Collapses each pair of quote characters to one, so a''b becomes a'b. The first quote of
        /// a pair sets write, and the second is appended and clears it.
        /// </summary>
        protected virtual string StripEscapedQuote(string text, char quoteChar)
        {
            StringBuilder builder = new StringBuilder(text.Length);
            bool write = false;

            foreach (char c in text)
            {
                if (c == quoteChar)
                {
                    if (write)
                    {
                        write = false;
                        builder.Append(c);
                    }
                    else
                    {
                        write = true;
                    }
                }
                else
                {
                    builder.Append(c);
                }
            }

            return builder.ToString();
        }

        protected virtual IAstNode CreateConstant(AstValue value)
        {
            return new AstConstantNode(value);
        }

        /// <summary>
        /// Two local cells, as from "A1 : B2" in ParseRange, merge into one AstLocalRangeReference.
        /// Anything else, such as names, qualified references or expressions, becomes a Range
        /// function node with both sides.
        /// </summary>
        protected virtual IAstNode CreateRange(IAstNode left, IAstNode right)
        {
            if (left.NodeType == AstNodeType.Reference && right.NodeType == AstNodeType.Reference &&
                left.ReferenceValue is AstLocalCellReference && right.ReferenceValue is AstLocalCellReference)
            {
                AstLocalCellReference leftRef = left.ReferenceValue as AstLocalCellReference;
                AstLocalCellReference rightRef = right.ReferenceValue as AstLocalCellReference;

                AstLocalRangeReference range =
                        new AstLocalRangeReference { Cell1 = leftRef.Cell, Cell2 = rightRef.Cell };

                return CreateReference(range);
            }

            return CreateBinaryExpression("Range", left, right);
        }

        protected virtual IAstNode CreateReference(AstReference reference)
        {
            return new AstReferenceNode(reference);
        }

        /// <summary>
        /// Children are added in argument order, and the tree walkers depend on it; for example,
        /// Lambda:Match keeps its code at index 0 and its action at index 1.
        /// </summary>
        protected virtual IAstNode CreateBinaryExpression(string name, IAstNode left, IAstNode right)
        {
            AstFunctionNode node = new AstFunctionNode(name);
            node.Children.Add(left);
            node.Children.Add(right);

            return node;
        }

        protected virtual IAstNode CreateTernaryExpression(string name, IAstNode arg1, IAstNode arg2, IAstNode arg3)
        {
            AstFunctionNode node = new AstFunctionNode(name);
            node.Children.Add(arg1);
            node.Children.Add(arg2);
            node.Children.Add(arg3);

            return node;
        }

        protected virtual IAstNode CreateUnaryExpression(string name, IAstNode operand)
        {
            AstFunctionNode node = new AstFunctionNode(name);
            node.Children.Add(operand);

            return node;
        }

        /// <summary>
        /// Wraps the Variant in an AstValue and forwards it to the main constant factory, so
        /// overriding that one factory covers both paths.
        /// </summary>
        protected virtual IAstNode CreateConstant(Variant value)
        {
            return CreateConstant(new AstValue(value));
        }

        /// <summary>
        /// arguments is null for "()", which gives a node with no children. Otherwise the argument
        /// list's children are copied in order.
        /// </summary>
        protected virtual IAstNode CreateFunction(string name, IAstNode arguments)
        {
            AstFunctionNode node = new AstFunctionNode(name);

            if (arguments != null)
            {
                node.Children.AddRange(arguments.Children);
            }

            return node;
        }

        /// <summary>
        /// The callee is always child 0 with the arguments after it, which is why the lambda
        /// walkers skip index 0 for CallLambda.
        /// </summary>
        protected virtual IAstNode CreateLambdaFunctionCall(IAstNode lambda, IAstNode arguments)
        {
            AstFunctionNode node = new AstFunctionNode("CallLambda");
            node.Children.Add(lambda);

            if (arguments != null)
            {
                node.Children.AddRange(arguments.Children);
            }

            return node;
        }

        protected virtual bool IsConstantSliceArg(IAstNode sliceArg)
            => sliceArg.NodeType == AstNodeType.Constant;

        /// <summary>
        /// A DefineSlice whose children are all constants is folded into one constant tagged
        /// AppTypeSliceProperty that holds the child values in order. DefineSlice(1, -1) from '*'
        /// becomes such a constant holding 1 and -1. Slices with any non-constant part are returned
        /// unchanged, as are other function, constant, reference and list nodes; any other node
        /// type throws.
        /// </summary>
        protected virtual IAstNode FixupConstantSlices(IAstNode slice)
        {
            switch (slice.NodeType)
            {
                case AstNodeType.Function:

                    if (slice.FunctionName == "DefineSlice" && slice.Children.All(IsConstantSliceArg))
                    {
                        var slices = from c in slice.Children select c.ConstantValue.Value;
                        Variant property = Variant.Create(slices);

                        Variant value = Variant.Create(new AppDefinedValue<Variant>(
                                AppTypeSliceProperty, property));

                        return CreateConstant(value);
                    }

                    return slice;

                case AstNodeType.Constant:
                case AstNodeType.Reference:
                case AstNodeType.List:

                    return slice;
            }

            throw new ArgumentOutOfRangeException();
        }

        protected virtual IAstNode CreateIndexFunctionCall(IAstNode expression, IAstNode indexingArguments)
        {
            // Indexer keeps the indexed expression as child 0, with each index argument after it,
            // already passed through FixupConstantSlices.
            AstFunctionNode node = new AstFunctionNode("Indexer");
            node.Children.Add(expression);

            // Convert constant 'DefineSlice' functions to constants, to speed resolution.

            node.Children.AddRange(from i in indexingArguments.Children
                                   select FixupConstantSlices(i));

            return node;
        }
    }
    #pragma warning restore 1591 // restore warning: no documentation comments on something
}
