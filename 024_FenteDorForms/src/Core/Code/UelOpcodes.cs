namespace FenteDor.Forms.Core.Code
{
    /// <summary>
    /// This class defines the byte code for the UEL instructions.  They also include information
    /// that allows the UEL disassembler to properly disassemble the byte code into UEL instruction
    /// mnemonics and the proper number of operands.
    /// </summary>
    public sealed class UelOpcodes
    {
        /// <summary>
        /// Holds only static opcode values, so no instance can be created. Because equality uses
        /// only the byte, every value here must be unique. Control and literal opcodes use 0x00 to
        /// 0x0F, arithmetic and conversion 0x40 to 0x47, comparison and logic 0x80 to 0x88, string
        /// concatenation 0xA0, break 0xEE and end of calculation 0xFF. Every opcode declares size
        /// 1.
        /// </summary>
        private UelOpcodes()
        {
        }

        /// <summary>
        /// Defines the <c>nop</c> opcode.
        /// </summary>
        public static readonly UelOpcode Nop = new UelOpcode("nop", 1, 0x00);

        /// <summary>
        /// Defines the <c>eoc</c> opcode.
        /// </summary>
        public static readonly UelOpcode EndOfCalc = new UelOpcode("eoc", 1, 0xFF);

        /// <summary>
        /// Defines the <c>brk</c> opcode.
        /// </summary>
        public static readonly UelOpcode Break = new UelOpcode("brk", 1, 0xEE);

        /// <summary>
        /// Defines the <c>call</c> opcode.
        /// </summary>
        public static readonly UelOpcode Call = new UelOpcode("call", 1, 0x01);

        /// <summary>
        /// Defines the <c>jmp</c> opcode.
        /// </summary>
        public static readonly UelOpcode Jump = new UelOpcode("jmp", 1, 0x02);

        /// <summary>
        /// Defines the <c>jmpt</c> opcode.
        /// </summary>
        public static readonly UelOpcode JumpTrue = new UelOpcode("jmpt", 1, 0x03);

        /// <summary>
        /// Defines the <c>jmpf</c> opcode.
        /// </summary>
        public static readonly UelOpcode JumpFalse = new UelOpcode("jmpf", 1, 0x04);

        /// <summary>
        /// Defines the <c>push.dref</c> opcode.
        /// </summary>
        public static readonly UelOpcode PushDataRefValue = new UelOpcode("push.dref", 1, 0x05);

        /// <summary>
        /// Defines the <c>lit.data8</c> opcode.
        /// </summary>
        public static readonly UelOpcode LiteralDataRef8 = new UelOpcode("lit.data8", 1, 0x06);

        /// <summary>
        /// Defines the <c>lit.data16</c> opcode.
        /// </summary>
        public static readonly UelOpcode LiteralDataRef16 = new UelOpcode("lit.data16", 1, 0x07);

        /// <summary>
        /// Defines the <c>lit.expr</c> opcode.
        /// </summary>
        public static readonly UelOpcode LiteralExpression = new UelOpcode("lit.expr", 1, 0x08);

        /// <summary>
        /// Defines the <c>lit.str</c> opcode.
        /// </summary>
        public static readonly UelOpcode LiteralString = new UelOpcode("lit.str", 1, 0x09);

        /// <summary>
        /// Defines the <c>lit.bool</c> opcode.
        /// </summary>
        public static readonly UelOpcode LiteralBool = new UelOpcode("lit.bool", 1, 0x0A);

        /// <summary>
        /// Defines the <c>lit.num</c> opcode.
        /// </summary>
        public static readonly UelOpcode LiteralNum = new UelOpcode("lit.num", 1, 0x0B);

        /// <summary>
        /// Defines the <c>lit.flt</c> opcode.
        /// </summary>
        public static readonly UelOpcode LiteralFloat = new UelOpcode("lit.flt", 1, 0x0C);

        /// <summary>
        /// Defines the <c>lit.dec</c> opcode.
        /// </summary>
        public static readonly UelOpcode LiteralDecimal = new UelOpcode("lit.dec", 1, 0x0D);

        /// <summary>
        /// Defines the <c>lit.dt</c> opcode.
        /// </summary>
        public static readonly UelOpcode LiteralDateTime = new UelOpcode("lit.dt", 1, 0x0E);

        /// <summary>
        /// Defines the <c>call.rt</c> opcode.
        /// </summary>
        public static readonly UelOpcode CallRuntime = new UelOpcode("call.rt", 1, 0x0F);

        /// <summary>
        /// Defines the <c>add</c> opcode.
        /// </summary>
        public static readonly UelOpcode Add = new UelOpcode("add", 1, 0x40);

        /// <summary>
        /// Defines the <c>sub</c> opcode.
        /// </summary>
        public static readonly UelOpcode Subtract = new UelOpcode("sub", 1, 0x41);

        /// <summary>
        /// Defines the <c>mul</c> opcode.
        /// </summary>
        public static readonly UelOpcode Multiply = new UelOpcode("mul", 1, 0x42);

        /// <summary>
        /// Defines the <c>div</c> opcode.
        /// </summary>
        public static readonly UelOpcode Divide = new UelOpcode("div", 1, 0x43);

        /// <summary>
        /// Defines the <c>neg</c> opcode.
        /// </summary>
        public static readonly UelOpcode Negate = new UelOpcode("neg", 1, 0x44);

        /// <summary>
        /// Defines the <c>conv.i</c> opcode.
        /// </summary>
        public static readonly UelOpcode ConvertNum = new UelOpcode("conv.i", 1, 0x45);

        /// <summary>
        /// Defines the <c>conv.f</c> opcode.
        /// </summary>
        public static readonly UelOpcode ConvertFloat = new UelOpcode("conv.f", 1, 0x46);

        /// <summary>
        /// Defines the <c>conv.d</c> opcode.
        /// </summary>
        public static readonly UelOpcode ConvertDecimal = new UelOpcode("conv.d", 1, 0x47);

        /// <summary>
        /// Defines the <c>eq</c> opcode.
        /// </summary>
        public static readonly UelOpcode Equal = new UelOpcode("eq", 1, 0x80);

        /// <summary>
        /// Defines the <c>neq</c> opcode.
        /// </summary>
        public static readonly UelOpcode NotEqual = new UelOpcode("neq", 1, 0x81);

        /// <summary>
        /// Defines the <c>lt</c> opcode.
        /// </summary>
        public static readonly UelOpcode Less = new UelOpcode("lt", 1, 0x82);

        /// <summary>
        /// Defines the <c>gt</c> opcode.
        /// </summary>
        public static readonly UelOpcode Greater = new UelOpcode("gt", 1, 0x83);

        /// <summary>
        /// Defines the <c>le</c> opcode.
        /// </summary>
        public static readonly UelOpcode LessEqual = new UelOpcode("le", 1, 0x84);

        /// <summary>
        /// Defines the <c>ge</c> opcode.
        /// </summary>
        public static readonly UelOpcode GreaterEqual = new UelOpcode("ge", 1, 0x85);

        /// <summary>
        /// Defines the <c>not</c> opcode.
        /// </summary>
        public static readonly UelOpcode Not = new UelOpcode("not", 1, 0x86);

        /// <summary>
        /// Defines the <c>and</c> opcode.
        /// </summary>
        public static readonly UelOpcode And = new UelOpcode("and", 1, 0x87);

        /// <summary>
        /// Defines the <c>or</c> opcode.
        /// </summary>
        public static readonly UelOpcode Or = new UelOpcode("or", 1, 0x88);

        /// <summary>
        /// Defines the <c>add.str</c> opcode.
        /// </summary>
        public static readonly UelOpcode StringConcat = new UelOpcode("add.str", 1, 0xA0);
    }
}
