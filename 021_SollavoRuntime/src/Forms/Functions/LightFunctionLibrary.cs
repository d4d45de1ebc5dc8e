/*
 * Builds a formula function library: the constructor registers each runtime function
 * implementation under a numeric FunctionId and a name through the inherited Add, and the library
 * also says how each id is written back as text. The constructor calls Initialize, which first
 * fills the base library and then fills a table of operator-style unparse forms keyed by the same
 * ids, so both are in place before any caller can reach the instance. UnparseInfo answers from
 * that table. For an id the table lacks, it builds a named-call form from the name registered with
 * the base and stores it in the same table, so later calls for that id find it directly.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Unparser;
using System;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
	/// <summary>
	/// Implements IFunctionUnparseHelper over FunctionId, so an unparser can ask this one object
	/// both for function implementations through the base class and for the textual form of each
	/// id. TValue must be a reference type, and every implementation registered below is closed
	/// over that same TValue.
	/// </summary>
	public class LightFunctionLibrary<TValue> : GenericRuntimeFunctionLibrary<TValue>, IFunctionUnparseHelper<FunctionId>
	where TValue : class
	{
		/// <summary>
		/// Holds the unparse form for each id. It starts with only the operator-style entries set
		/// in Initialize, then grows as UnparseInfo caches the named-call forms it builds, so after
		/// use it also holds entries for ordinary functions. The field is readonly, but its
		/// contents keep changing. Every key is a fresh FunctionId instance, so lookups only match
		/// if FunctionId equality compares the wrapped number.
		/// </summary>
		readonly Dictionary<FunctionId, IFunctionUnparseInfo> _unparseExceptions = new Dictionary<FunctionId, IFunctionUnparseInfo>();

		/// <summary>
		/// The argument is passed to the base constructor unchanged. Initialize runs in the body,
		/// so by the time the constructor returns, every function and every operator form below is
		/// in place.
		/// </summary>
		public LightFunctionLibrary() : base(1)
		{
			// This call has to stay in the constructor. UnparseInfo falls back to GetFunctionName
			// for any id missing from the table, so an instance used before this ran would have
			// neither registrations nor operator forms.
			Initialize();
		}

		/// <summary>
		/// Works in two phases: registration with the base through Add, then the operator forms in
		/// _unparseExceptions. Each id in the second phase must match an id used in the first,
		/// because the table is keyed by id alone. Changing an id in one place but not the other
		/// attaches the operator form to a different function, or to none.
		/// </summary>
		void Initialize()
		{
			// The calls are not ordered by id. Each one pairs an id, the registered name and a new
			// implementation instance, and that name is what UnparseInfo later obtains through
			// GetFunctionName for ids without an operator form.
			this.Add(new FunctionId(0x18), "ABS", new RuntimeFunctionAbs<TValue>());
			this.Add(new FunctionId(0x63), "ACOS", new RuntimeFunctionAcos<TValue>());
			this.Add(new FunctionId(0xe9), "ACOSH", new RuntimeFunctionAcosh<TValue>());
			// Id 0x3e8 is registered under the name Add here and gets the infix symbol "+" in the
			// second phase, so this name is not what appears in unparsed text for it.
			this.Add(new FunctionId(0x3e8), "Add", new RuntimeFunctionAdd<TValue>());
			this.Add(new FunctionId(0x62), "ASIN", new RuntimeFunctionAsin<TValue>());
			this.Add(new FunctionId(0xe8), "ASINH", new RuntimeFunctionAsinh<TValue>());
			this.Add(new FunctionId(0x12), "ATAN", new RuntimeFunctionAtan<TValue>());
			this.Add(new FunctionId(0x61), "ATAN2", new RuntimeFunctionAtan2<TValue>());
			this.Add(new FunctionId(0xea), "ATANH", new RuntimeFunctionAtanh<TValue>());
			this.Add(new FunctionId(0x120), "CEILING", new RuntimeFunctionCeiling<TValue>());
			this.Add(new FunctionId(0x10), "COS", new RuntimeFunctionCos<TValue>());
			this.Add(new FunctionId(230), "COSH", new RuntimeFunctionCosh<TValue>());
			this.Add(new FunctionId(0x15a), "COUNTIF", new RuntimeFunctionCountif<TValue>());
			// DEFINESLICE at 0x401 is one of the upper-case names that still gets an infix form in
			// the second phase, with the symbol "..".
			this.Add(new FunctionId(0x401), "DEFINESLICE", new RuntimeFunctionDefineslice<TValue>());
			this.Add(new FunctionId(0x3eb), "Divide", new RuntimeFunctionDivide<TValue>());
			this.Add(new FunctionId(0x117), "EVEN", new RuntimeFunctionEven<TValue>());
			this.Add(new FunctionId(0x15), "EXP", new RuntimeFunctionExp<TValue>());
			this.Add(new FunctionId(0xb8), "FACT", new RuntimeFunctionFact<TValue>());
			this.Add(new FunctionId(0x11d), "FLOOR", new RuntimeFunctionFloor<TValue>());
			// INDEXER at 0x400 is the only id given indexer unparse info in the second phase,
			// built by CreateIndexerUnparseInfo.
			this.Add(new FunctionId(0x400), "INDEXER", new RuntimeFunctionIndexer<TValue>());
			this.Add(new FunctionId(0x19), "INT", new RuntimeFunctionInt<TValue>());
			this.Add(new FunctionId(0x16), "LN", new RuntimeFunctionLn<TValue>());
			this.Add(new FunctionId(0x6d), "LOG", new RuntimeFunctionLog<TValue>());
			this.Add(new FunctionId(0x17), "LOG10", new RuntimeFunctionLog10<TValue>());
			this.Add(new FunctionId(0x27), "MOD", new RuntimeFunctionMod<TValue>());
			this.Add(new FunctionId(0x3ea), "Multiply", new RuntimeFunctionMultiply<TValue>());
			this.Add(new FunctionId(0x1d9), "NE", new RuntimeFunctionNe<TValue>());
			// Negate at 0x3f5 has no entry in _unparseExceptions, so UnparseInfo gives it the
			// default named-call form built from this name. The same holds for UnaryPlus at 0x3f8.
			this.Add(new FunctionId(0x3f5), "Negate", new RuntimeFunctionNegate<TValue>());
			this.Add(new FunctionId(0x1be), "NZ", new RuntimeFunctionNz<TValue>());
			this.Add(new FunctionId(0x12a), "ODD", new RuntimeFunctionOdd<TValue>());
			this.Add(new FunctionId(0x13), "PI", new RuntimeFunctionPi<TValue>());
			this.Add(new FunctionId(0xb7), "PRODUCT", new RuntimeFunctionProduct<TValue>());
			this.Add(new FunctionId(0x3f), "RAND", new RuntimeFunctionRand<TValue>());
			this.Add(new FunctionId(0x1b), "ROUND", new RuntimeFunctionRound<TValue>());
			this.Add(new FunctionId(0xd5), "ROUNDDOWN", new RuntimeFunctionRounddown<TValue>());
			this.Add(new FunctionId(0x214), "SB", new RuntimeFunctionSb<TValue>());
			this.Add(new FunctionId(0x1a), "SIGN", new RuntimeFunctionSign<TValue>());
			this.Add(new FunctionId(0xf), "SIN", new RuntimeFunctionSin<TValue>());
			this.Add(new FunctionId(0xe5), "SINH", new RuntimeFunctionSinh<TValue>());
			this.Add(new FunctionId(20), "SQRT", new RuntimeFunctionSqrt<TValue>());
			this.Add(new FunctionId(0x3e9), "Subtract", new RuntimeFunctionSubtract<TValue>());
			this.Add(new FunctionId(4), "SUM", new RuntimeFunctionSum<TValue>());
			this.Add(new FunctionId(0x159), "SUMIF", new RuntimeFunctionSumif<TValue>());
			this.Add(new FunctionId(0xe4), "SUMPRODUCT", new RuntimeFunctionSumproduct<TValue>());
			this.Add(new FunctionId(0x141), "SUMSQ", new RuntimeFunctionSumsq<TValue>());
			this.Add(new FunctionId(0x11), "TAN", new RuntimeFunctionTan<TValue>());
			this.Add(new FunctionId(0xe7), "TANH", new RuntimeFunctionTanh<TValue>());
			this.Add(new FunctionId(0xc5), "TRUNC", new RuntimeFunctionTrunc<TValue>());
			this.Add(new FunctionId(0x3f8), "UnaryPlus", new RuntimeFunctionUnaryplus<TValue>());
			this.Add(new FunctionId(0x1ee), "ACTIVEWB", new RuntimeFunctionActivewb<TValue>());
			this.Add(new FunctionId(0xd6), "ASC", new RuntimeFunctionAsc<TValue>());
			this.Add(new FunctionId(0x7d), "CELL", new RuntimeFunctionCell<TValue>());
			this.Add(new FunctionId(0x6f), "CHAR", new RuntimeFunctionChar<TValue>());
			this.Add(new FunctionId(0x164), "CHUNK", new RuntimeFunctionChunk<TValue>());
			this.Add(new FunctionId(0xa2), "CLEAN", new RuntimeFunctionClean<TValue>());
			this.Add(new FunctionId(0x79), "CODE", new RuntimeFunctionCode<TValue>());
			this.Add(new FunctionId(0x165), "CONCAT", new RuntimeFunctionConcat<TValue>());
			this.Add(new FunctionId(0x150), "CONCATENATE", new RuntimeFunctionConcatenate<TValue>());
			this.Add(new FunctionId(0x1bf), "DATEADIF", new RuntimeFunctionDateadif<TValue>());
			this.Add(new FunctionId(0x1c1), "DATEPLUS", new RuntimeFunctionDateplus<TValue>());
			this.Add(new FunctionId(0xd7), "DBCS", new RuntimeFunctionDbcs<TValue>());
			this.Add(new FunctionId(13), "DOLLAR", new RuntimeFunctionDollar<TValue>());
			this.Add(new FunctionId(0x1d7), "DOSNAME", new RuntimeFunctionDosname<TValue>());
			this.Add(new FunctionId(0x202), "EFXVAL", new RuntimeFunctionEfxval<TValue>());
			this.Add(new FunctionId(0x75), "EXACT", new RuntimeFunctionExact<TValue>());
			this.Add(new FunctionId(0x160), "EXCL", new RuntimeFunctionExcl<TValue>());
			this.Add(new FunctionId(0x7c), "FIND", new RuntimeFunctionFind<TValue>());
			this.Add(new FunctionId(0xcd), "FINDB", new RuntimeFunctionFindb<TValue>());
			this.Add(new FunctionId(0x163), "FIXLEN", new RuntimeFunctionFixlen<TValue>());
			this.Add(new FunctionId(0x1ad), "GETFORMULA", new RuntimeFunctionGetformula<TValue>());
			this.Add(new FunctionId(0x15f), "INCL", new RuntimeFunctionIncl<TValue>());
			this.Add(new FunctionId(0x16c), "INSTANCES", new RuntimeFunctionInstances<TValue>());
			this.Add(new FunctionId(0x73), "LEFT", new RuntimeFunctionLeft<TValue>());
			this.Add(new FunctionId(0xd0), "LEFTB", new RuntimeFunctionLeftb<TValue>());
			this.Add(new FunctionId(0x20), "LEN", new RuntimeFunctionLen<TValue>());
			this.Add(new FunctionId(0xd3), "LENB", new RuntimeFunctionLenb<TValue>());
			this.Add(new FunctionId(0x162), "LNK", new RuntimeFunctionLnk<TValue>());
			this.Add(new FunctionId(0x70), "LOWER", new RuntimeFunctionLower<TValue>());
			this.Add(new FunctionId(0x218), "MASTERNAME", new RuntimeFunctionMastername<TValue>());
			this.Add(new FunctionId(0x1f0), "MASTERWB", new RuntimeFunctionMasterwb<TValue>());
			this.Add(new FunctionId(0x1f), "MID", new RuntimeFunctionMid<TValue>());
			this.Add(new FunctionId(210), "MIDB", new RuntimeFunctionMidb<TValue>());
			this.Add(new FunctionId(0x16d), "OCCURNUM", new RuntimeFunctionOccurnum<TValue>());
			this.Add(new FunctionId(0x1ef), "PREVIOUSWB", new RuntimeFunctionPreviouswb<TValue>());
			this.Add(new FunctionId(0x72), "PROPER", new RuntimeFunctionProper<TValue>());
			this.Add(new FunctionId(0x77), "REPLACE", new RuntimeFunctionReplace<TValue>());
			this.Add(new FunctionId(0xcf), "REPLACEB", new RuntimeFunctionReplaceb<TValue>());
			this.Add(new FunctionId(30), "REPT", new RuntimeFunctionRept<TValue>());
			this.Add(new FunctionId(0x74), "RIGHT", new RuntimeFunctionRight<TValue>());
			this.Add(new FunctionId(0xd1), "RIGHTB", new RuntimeFunctionRightb<TValue>());
			this.Add(new FunctionId(0x52), "SEARCH", new RuntimeFunctionSearch<TValue>());
			this.Add(new FunctionId(0xce), "SEARCHB", new RuntimeFunctionSearchb<TValue>());
			this.Add(new FunctionId(0x16a), "SEARCHREV", new RuntimeFunctionSearchrev<TValue>());
			this.Add(new FunctionId(0x1e1), "SHEETGET", new RuntimeFunctionSheetget<TValue>());
			this.Add(new FunctionId(0x1c3), "SHEETNAME", new RuntimeFunctionSheetname<TValue>());
			this.Add(new FunctionId(120), "SUBSTITUTE", new RuntimeFunctionSubstitute<TValue>());
			this.Add(new FunctionId(130), "T", new RuntimeFunctionT<TValue>());
			this.Add(new FunctionId(0x217), "TABLENAME", new RuntimeFunctionTablename<TValue>());
			this.Add(new FunctionId(0x30), "TEXT", new RuntimeFunctionText<TValue>());
			this.Add(new FunctionId(0x76), "TRIM", new RuntimeFunctionTrim<TValue>());
			this.Add(new FunctionId(0x71), "UPPER", new RuntimeFunctionUpper<TValue>());
			this.Add(new FunctionId(0xcc), "USDOLLAR", new RuntimeFunctionUsdollar<TValue>());
			this.Add(new FunctionId(0x1ec), "USERLINK", new RuntimeFunctionUserlink<TValue>());
			this.Add(new FunctionId(0x1ed), "USERLIST", new RuntimeFunctionUserlist<TValue>());
			this.Add(new FunctionId(0x208), "VALIDATE", new RuntimeFunctionValidate<TValue>());
			this.Add(new FunctionId(0x207), "VALIDATORNAME", new RuntimeFunctionValidatorname<TValue>());
			this.Add(new FunctionId(0x21), "VALUE", new RuntimeFunctionValue<TValue>());
			this.Add(new FunctionId(0x161), "VER", new RuntimeFunctionVer<TValue>());
			this.Add(new FunctionId(0x1f1), "WASACTIVE", new RuntimeFunctionWasactive<TValue>());
			// Ids are written in a mix of hex and decimal: 500 here is 0x1f4, and 460, 480 and 510
			// below are 0x1cc, 0x1e0 and 0x1fe. When checking a new id for a clash with an
			// existing one, compare both notations.
			this.Add(new FunctionId(500), "WATERMARK", new RuntimeFunctionWatermark<TValue>());
			this.Add(new FunctionId(0x1e2), "WBCOUNT", new RuntimeFunctionWbcount<TValue>());
			this.Add(new FunctionId(0x1c2), "WBGET", new RuntimeFunctionWbget<TValue>());
			this.Add(new FunctionId(0xdb), "ADDRESS", new RuntimeFunctionAddress<TValue>());
			this.Add(new FunctionId(100), "CHOOSE", new RuntimeFunctionChoose<TValue>());
			this.Add(new FunctionId(9), "COLUMN", new RuntimeFunctionColumn<TValue>());
			this.Add(new FunctionId(0x4d), "COLUMNS", new RuntimeFunctionColumns<TValue>());
			this.Add(new FunctionId(0x65), "HLOOKUP", new RuntimeFunctionHlookup<TValue>());
			this.Add(new FunctionId(0x1d), "INDEX", new RuntimeFunctionIndex<TValue>());
			this.Add(new FunctionId(0x94), "INDIRECT", new RuntimeFunctionIndirect<TValue>());
			this.Add(new FunctionId(0x1c), "LOOKUP", new RuntimeFunctionLookup<TValue>());
			this.Add(new FunctionId(0x40), "MATCH", new RuntimeFunctionMatch<TValue>());
			this.Add(new FunctionId(0x4e), "OFFSET", new RuntimeFunctionOffset<TValue>());
			this.Add(new FunctionId(0x4c), "ROWS", new RuntimeFunctionRows<TValue>());
			this.Add(new FunctionId(0x24), "AND", new RuntimeFunctionAnd<TValue>());
			this.Add(new FunctionId(1), "IF", new RuntimeFunctionIf<TValue>());
			this.Add(new FunctionId(0x26), "NOT", new RuntimeFunctionNot<TValue>());
			// ApplyLambda through TypeTest each get their own entry in the second phase.
			// ApplyLambda, ApplyMatch, MatchExpression, TypeCast and TypeTest get infix forms,
			// CallLambda gets a named-call form, TypeCode gets a postfix form and Paren gets a
			// list form.
			this.Add(new FunctionId(0x3fb), "ApplyLambda", new RuntimeFunctionApplylambda<TValue>());
			this.Add(new FunctionId(0x3ff), "ApplyMatch", new RuntimeFunctionApplymatch<TValue>());
			this.Add(new FunctionId(0x3fc), "CallLambda", new RuntimeFunctionCalllambda<TValue>());
			this.Add(new FunctionId(0x3fd), "MatchExpression", new RuntimeFunctionMatchexpression<TValue>());
			this.Add(new FunctionId(0x402), "TypeCast", new RuntimeFunctionTypecast<TValue>());
			this.Add(new FunctionId(0x3fe), "TypeCode", new RuntimeFunctionTypecode<TValue>());
			this.Add(new FunctionId(0x404), "Paren", new RuntimeFunctionParen<TValue>());
			this.Add(new FunctionId(0x403), "TypeTest", new RuntimeFunctionTypetest<TValue>());
			// COUNT is registered with id 0, so a zero FunctionId is a real key in this library
			// and cannot act as a marker for no function.
			this.Add(new FunctionId(5), "AVERAGE", new RuntimeFunctionAverage<TValue>());
			this.Add(new FunctionId(0), "COUNT", new RuntimeFunctionCount<TValue>());
			this.Add(new FunctionId(7), "MAX", new RuntimeFunctionMax<TValue>());
			this.Add(new FunctionId(6), "MIN", new RuntimeFunctionMin<TValue>());
			this.Add(new FunctionId(12), "STDEV", new RuntimeFunctionStdev<TValue>());
			this.Add(new FunctionId(0x189), "BARCODE", new RuntimeFunctionBarcode<TValue>());
			this.Add(new FunctionId(430), "BUTTON", new RuntimeFunctionButton<TValue>());
			this.Add(new FunctionId(0x205), "GRAPHIC", new RuntimeFunctionGraphic<TValue>());
			this.Add(new FunctionId(150), "CALL", new RuntimeFunctionCall<TValue>());
			this.Add(new FunctionId(0x1c5), "COLUMNWIDTH", new RuntimeFunctionColumnwidth<TValue>());
			this.Add(new FunctionId(0x16b), "GENEVENT", new RuntimeFunctionGenevent<TValue>());
			this.Add(new FunctionId(0x15d), "HIDECOL", new RuntimeFunctionHidecol<TValue>());
			this.Add(new FunctionId(350), "HIDEROW", new RuntimeFunctionHiderow<TValue>());
			// List at 0x3fa gets list info with "[,]". This is the same factory method Paren uses
			// with "(,)"; the two differ only in the string passed.
			this.Add(new FunctionId(0x3fa), "List", new RuntimeFunctionList<TValue>());
			this.Add(new FunctionId(0x15c), "LOCKIF", new RuntimeFunctionLockif<TValue>());
			this.Add(new FunctionId(0xff), "MACRO", new RuntimeFunctionMacro<TValue>());
			this.Add(new FunctionId(0x219), "MAKEKEY", new RuntimeFunctionMakekey<TValue>());
			// Registered names may contain a dot, as in REGISTER.ID and ERROR.TYPE, while the
			// implementation class uses an underscore in its place. The string given here, not the
			// class name, is the one stored with the id.
			this.Add(new FunctionId(0x10b), "REGISTER.ID", new RuntimeFunctionRegister_id<TValue>());
			this.Add(new FunctionId(0x1c6), "ROWHEIGHT", new RuntimeFunctionRowheight<TValue>());
			this.Add(new FunctionId(0x1b6), "CKDGT", new RuntimeFunctionCkdgt<TValue>());
			// Every Pascal-case name in this block, from ConcatOp through Region, has an operator
			// entry in the second phase. They are registered among ordinary functions such as
			// COUNTA and ROUNDUP, so registration order here says nothing about unparse form.
			this.Add(new FunctionId(0x3ec), "ConcatOp", new RuntimeFunctionConcatop<TValue>());
			this.Add(new FunctionId(0xa9), "COUNTA", new RuntimeFunctionCounta<TValue>());
			this.Add(new FunctionId(0x3f1), "Equal", new RuntimeFunctionEqual<TValue>());
			this.Add(new FunctionId(0x23), "FALSE", new RuntimeFunctionFalse<TValue>());
			this.Add(new FunctionId(14), "FIXED", new RuntimeFunctionFixed<TValue>());
			this.Add(new FunctionId(0x3ed), "GreaterThan", new RuntimeFunctionGreaterthan<TValue>());
			this.Add(new FunctionId(0x3ee), "GreaterThanOrEqual", new RuntimeFunctionGreaterthanorequal<TValue>());
			this.Add(new FunctionId(0x3f7), "Intersect", new RuntimeFunctionIntersect<TValue>());
			this.Add(new FunctionId(0x3ef), "LessThan", new RuntimeFunctionLessthan<TValue>());
			this.Add(new FunctionId(0x3f0), "LessThanOrEqual", new RuntimeFunctionLessthanorequal<TValue>());
			this.Add(new FunctionId(0x3f2), "NotEqual", new RuntimeFunctionNotequal<TValue>());
			this.Add(new FunctionId(0x25), "OR", new RuntimeFunctionOr<TValue>());
			this.Add(new FunctionId(0x3f4), "Percent", new RuntimeFunctionPercent<TValue>());
			this.Add(new FunctionId(0x3f3), "Power", new RuntimeFunctionPower<TValue>());
			this.Add(new FunctionId(0x3f6), "Range", new RuntimeFunctionRange<TValue>());
			this.Add(new FunctionId(0x3f9), "Region", new RuntimeFunctionRegion<TValue>());
			this.Add(new FunctionId(0xd4), "ROUNDUP", new RuntimeFunctionRoundup<TValue>());
			this.Add(new FunctionId(0xc1), "STDEVP", new RuntimeFunctionStdevp<TValue>());
			this.Add(new FunctionId(0x22), "TRUE", new RuntimeFunctionTrue<TValue>());
			this.Add(new FunctionId(0x2e), "VAR", new RuntimeFunctionVar<TValue>());
			this.Add(new FunctionId(0xc2), "VARP", new RuntimeFunctionVarp<TValue>());
			this.Add(new FunctionId(0x66), "VLOOKUP", new RuntimeFunctionVlookup<TValue>());
			this.Add(new FunctionId(0x16e), "VSORT", new RuntimeFunctionVsort<TValue>());
			this.Add(new FunctionId(0x41), "DATE", new RuntimeFunctionDate<TValue>());
			this.Add(new FunctionId(140), "DATEVALUE", new RuntimeFunctionDatevalue<TValue>());
			this.Add(new FunctionId(0x43), "DAY", new RuntimeFunctionDay<TValue>());
			this.Add(new FunctionId(220), "DAYS360", new RuntimeFunctionDays360<TValue>());
			this.Add(new FunctionId(0x47), "HOUR", new RuntimeFunctionHour<TValue>());
			this.Add(new FunctionId(0x48), "MINUTE", new RuntimeFunctionMinute<TValue>());
			this.Add(new FunctionId(0x44), "MONTH", new RuntimeFunctionMonth<TValue>());
			this.Add(new FunctionId(0x4a), "NOW", new RuntimeFunctionNow<TValue>());
			this.Add(new FunctionId(0x49), "SECOND", new RuntimeFunctionSecond<TValue>());
			this.Add(new FunctionId(0x42), "TIME", new RuntimeFunctionTime<TValue>());
			this.Add(new FunctionId(0x8d), "TIMEVALUE", new RuntimeFunctionTimevalue<TValue>());
			this.Add(new FunctionId(0xdd), "TODAY", new RuntimeFunctionToday<TValue>());
			this.Add(new FunctionId(70), "WEEKDAY", new RuntimeFunctionWeekday<TValue>());
			this.Add(new FunctionId(0x45), "YEAR", new RuntimeFunctionYear<TValue>());
			this.Add(new FunctionId(0xf7), "DB", new RuntimeFunctionDb<TValue>());
			this.Add(new FunctionId(0x90), "DDB", new RuntimeFunctionDdb<TValue>());
			this.Add(new FunctionId(0x39), "FV", new RuntimeFunctionFv<TValue>());
			this.Add(new FunctionId(0xa7), "IPMT", new RuntimeFunctionIpmt<TValue>());
			this.Add(new FunctionId(0x3e), "IRR", new RuntimeFunctionIrr<TValue>());
			this.Add(new FunctionId(0x3d), "MIRR", new RuntimeFunctionMirr<TValue>());
			this.Add(new FunctionId(0x3a), "NPER", new RuntimeFunctionNper<TValue>());
			this.Add(new FunctionId(11), "NPV", new RuntimeFunctionNpv<TValue>());
			this.Add(new FunctionId(0x3b), "PMT", new RuntimeFunctionPmt<TValue>());
			this.Add(new FunctionId(0xa8), "PPMT", new RuntimeFunctionPpmt<TValue>());
			this.Add(new FunctionId(0x38), "PV", new RuntimeFunctionPv<TValue>());
			this.Add(new FunctionId(60), "RATE", new RuntimeFunctionRate<TValue>());
			this.Add(new FunctionId(0x8e), "SLN", new RuntimeFunctionSln<TValue>());
			this.Add(new FunctionId(0x8f), "SYD", new RuntimeFunctionSyd<TValue>());
			this.Add(new FunctionId(0xde), "VDB", new RuntimeFunctionVdb<TValue>());
			this.Add(new FunctionId(0x20c), "ENVVAR", new RuntimeFunctionEnvvar<TValue>());
			this.Add(new FunctionId(0x105), "ERROR.TYPE", new RuntimeFunctionError_type<TValue>());
			this.Add(new FunctionId(0x20a), "FORMVAR", new RuntimeFunctionFormvar<TValue>());
			this.Add(new FunctionId(0x1ff), "HASMXVER", new RuntimeFunctionHasmxver<TValue>());
			this.Add(new FunctionId(0x81), "ISBLANK", new RuntimeFunctionIsblank<TValue>());
			this.Add(new FunctionId(0x7e), "ISERR", new RuntimeFunctionIserr<TValue>());
			this.Add(new FunctionId(3), "ISERROR", new RuntimeFunctionIserror<TValue>());
			this.Add(new FunctionId(0x1c4), "ISEXCEL", new RuntimeFunctionIsexcel<TValue>());
			this.Add(new FunctionId(0xc6), "ISLOGICAL", new RuntimeFunctionIslogical<TValue>());
			this.Add(new FunctionId(2), "ISNA", new RuntimeFunctionIsna<TValue>());
			this.Add(new FunctionId(190), "ISNONTEXT", new RuntimeFunctionIsnontext<TValue>());
			this.Add(new FunctionId(0x80), "ISNUMBER", new RuntimeFunctionIsnumber<TValue>());
			this.Add(new FunctionId(0x69), "ISREF", new RuntimeFunctionIsref<TValue>());
			this.Add(new FunctionId(0x7f), "ISTEXT", new RuntimeFunctionIstext<TValue>());
			this.Add(new FunctionId(0x83), "N", new RuntimeFunctionN<TValue>());
			this.Add(new FunctionId(10), "NA", new RuntimeFunctionNa<TValue>());
			this.Add(new FunctionId(0x20b), "RETURNVAR", new RuntimeFunctionReturnvar<TValue>());
			this.Add(new FunctionId(0x1f5), "SYSTEMINFO", new RuntimeFunctionSysteminfo<TValue>());
			this.Add(new FunctionId(0x56), "TYPE", new RuntimeFunctionType<TValue>());
			this.Add(new FunctionId(0x215), "FEEDBACK", new RuntimeFunctionFeedback<TValue>());
			this.Add(new FunctionId(0x1d2), "FIREMACRO", new RuntimeFunctionFiremacro<TValue>());
			this.Add(new FunctionId(0x1eb), "LOADWB", new RuntimeFunctionLoadwb<TValue>());
			this.Add(new FunctionId(0x1c7), "MAADDROWS", new RuntimeFunctionMaaddrows<TValue>());
			this.Add(new FunctionId(0x1df), "MADDCOLS", new RuntimeFunctionMaddcols<TValue>());
			this.Add(new FunctionId(0x213), "MADDRECORDS", new RuntimeFunctionMaddrecords<TValue>());
			this.Add(new FunctionId(0x1dd), "MADDROWS", new RuntimeFunctionMaddrows<TValue>());
			this.Add(new FunctionId(0x1c8), "MADELROWS", new RuntimeFunctionMadelrows<TValue>());
			this.Add(new FunctionId(460), "MASET", new RuntimeFunctionMaset<TValue>());
			this.Add(new FunctionId(0x1f3), "MASETCOL", new RuntimeFunctionMasetcol<TValue>());
			this.Add(new FunctionId(0x1c9), "MCOPY", new RuntimeFunctionMcopy<TValue>());
			this.Add(new FunctionId(480), "MDELCOLS", new RuntimeFunctionMdelcols<TValue>());
			this.Add(new FunctionId(0x21b), "MDELRECORDS", new RuntimeFunctionMdelrecords<TValue>());
			this.Add(new FunctionId(0x1de), "MDELROWS", new RuntimeFunctionMdelrows<TValue>());
			this.Add(new FunctionId(0x1fc), "MDIALOG", new RuntimeFunctionMdialog<TValue>());
			this.Add(new FunctionId(510), "MEND", new RuntimeFunctionMend<TValue>());
			this.Add(new FunctionId(0x1e6), "MFIRE", new RuntimeFunctionMfire<TValue>());
			this.Add(new FunctionId(0x209), "MGENEVENT", new RuntimeFunctionMgenevent<TValue>());
			this.Add(new FunctionId(0x1e7), "MLOADWB", new RuntimeFunctionMloadwb<TValue>());
			this.Add(new FunctionId(0x1cb), "MSELECTEDCOL", new RuntimeFunctionMselectedcol<TValue>());
			this.Add(new FunctionId(0x21a), "MSELECTEDREC", new RuntimeFunctionMselectedrec<TValue>());
			this.Add(new FunctionId(0x1ca), "MSELECTEDROW", new RuntimeFunctionMselectedrow<TValue>());
			this.Add(new FunctionId(0x204), "MSETFORMULA", new RuntimeFunctionMsetformula<TValue>());
			this.Add(new FunctionId(0x1fd), "MSKIP", new RuntimeFunctionMskip<TValue>());
			this.Add(new FunctionId(0x1e8), "MUNLOADWB", new RuntimeFunctionMunloadwb<TValue>());
			this.Add(new FunctionId(0x206), "MUSERENTRY", new RuntimeFunctionMuserentry<TValue>());
			// The RE_ names use ids 0x18a to 0x18e, registered out of numeric order. Their class
			// names keep the same underscore as the registered names.
			this.Add(new FunctionId(0x18c), "RE_GREP", new RuntimeFunctionRe_grep<TValue>());
			this.Add(new FunctionId(0x18a), "RE_MATCH", new RuntimeFunctionRe_match<TValue>());
			this.Add(new FunctionId(0x18d), "RE_MERGE", new RuntimeFunctionRe_merge<TValue>());
			this.Add(new FunctionId(0x18b), "RE_SEARCH", new RuntimeFunctionRe_search<TValue>());
			this.Add(new FunctionId(0x18e), "RE_SPLIT", new RuntimeFunctionRe_split<TValue>());

			// Each line in this phase sets one id's textual form through the dictionary indexer.
			// The indexer replaces any earlier value for the same key instead of throwing, so a
			// repeated id here would silently keep only the last form assigned.
			_unparseExceptions[new FunctionId(0x3e8)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo("+");
			_unparseExceptions[new FunctionId(0x401)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo("..");
			_unparseExceptions[new FunctionId(0x3eb)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo("/");
			_unparseExceptions[new FunctionId(0x400)] = FunctionUnparseInfoFactory.CreateIndexerUnparseInfo("");
			_unparseExceptions[new FunctionId(0x3ea)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo("*");
			_unparseExceptions[new FunctionId(0x3e9)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo("-");
			_unparseExceptions[new FunctionId(0x3fb)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo("|>");
			_unparseExceptions[new FunctionId(0x3ff)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo("??");
			// CallLambda gets named-call info built here directly by the factory. It therefore
			// does not get the info UnparseInfo would otherwise build from its registered name
			// CallLambda.
			_unparseExceptions[new FunctionId(0x3fc)] = FunctionUnparseInfoFactory.CreateFunctionCallUnparseInfo("");
			_unparseExceptions[new FunctionId(0x404)] = FunctionUnparseInfoFactory.CreateListUnparseInfo("(,)");
			_unparseExceptions[new FunctionId(0x3fd)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo("?");
			_unparseExceptions[new FunctionId(0x402)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo(":>");
			// TypeCode and Percent are the only two ids given postfix info. Every other operator
			// form in this phase is infix, indexer or list.
			_unparseExceptions[new FunctionId(0x3fe)] = FunctionUnparseInfoFactory.CreatePostFixUnparseInfo("");
			_unparseExceptions[new FunctionId(0x403)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo(":?");
			_unparseExceptions[new FunctionId(0x3fa)] = FunctionUnparseInfoFactory.CreateListUnparseInfo("[,]");
			_unparseExceptions[new FunctionId(0x3ec)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo("&");
			_unparseExceptions[new FunctionId(0x3f1)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo("=");
			_unparseExceptions[new FunctionId(0x3ed)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo(">");
			_unparseExceptions[new FunctionId(0x3ee)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo(">=");
			// Intersect's infix symbol is a single space character rather than a printable
			// operator sign.
			_unparseExceptions[new FunctionId(0x3f7)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo(" ");
			_unparseExceptions[new FunctionId(0x3ef)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo("<");
			_unparseExceptions[new FunctionId(0x3f0)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo("<=");
			_unparseExceptions[new FunctionId(0x3f2)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo("<>");
			// Percent is given the postfix symbol "%" and Power the infix symbol "^", so they come
			// out as operators rather than as named calls.
			_unparseExceptions[new FunctionId(0x3f4)] = FunctionUnparseInfoFactory.CreatePostFixUnparseInfo("%");
			_unparseExceptions[new FunctionId(0x3f3)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo("^");
			// Range uses ":" and Region uses ",". Both are infix forms, set the same way as the
			// comparison operators above.
			_unparseExceptions[new FunctionId(0x3f6)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo(":");
			_unparseExceptions[new FunctionId(0x3f9)] = FunctionUnparseInfoFactory.CreateInFixUnparseInfo(",");
		}

		/// <summary>
		/// Returns the unparse form for functionId. That is the prebuilt operator form when
		/// Initialize set one; otherwise it is a named-call form built once from the registered
		/// name and then reused. Example: id 0x3e8 returns the "+" infix info set in Initialize. Id
		/// 4, registered as SUM, misses on the first call and gets named-call info from
		/// GetFunctionName(4, true); a second call for 4 returns that same stored object.
		/// </summary>
		public IFunctionUnparseInfo UnparseInfo(FunctionId functionId)
		{
			IFunctionUnparseInfo info;
			// TryGetValue does a single lookup and leaves info null on a miss, so the branch below
			// is the only path that assigns a newly built value.
			if (!_unparseExceptions.TryGetValue(functionId, out info))
			{
				// The id is passed to GetFunctionName with true. What that returns for an id never
				// registered in Initialize is up to the base class, and whatever it returns
				// becomes the name in the cached form.
				info = FunctionUnparseInfoFactory.CreateFunctionCallUnparseInfo(GetFunctionName(functionId, true));
				// Storing the result lets later calls for this id skip the factory. Because it
				// writes into the same table as the operator forms, the table grows by one entry
				// for each distinct id first asked for here.
				_unparseExceptions[functionId] = info;
			}
			// Both paths return the value held in the table for functionId, so repeated calls for
			// the same id give the same instance.
			return info;
		}
	}
}
