using System;

namespace FenteDor.Forms.Core.Code
{
    /// <summary>
    /// The data types a UEL stack item or routine parameter may have. Numeric stands for any of
    /// Integer, Double and Decimal; Any for every type.
    /// </summary>
    public enum UelStackDataTypes
    {
        None = 0,
        Boolean,
        Integer,
        Double,
        Decimal,
        Numeric,
        DateTime,
        String,
        Object,
        Any
    }

    /// <summary>
    /// How a routine parameter is passed (flags, see UelStackItemInfo).
    /// </summary>
    [Flags]
    public enum UelParameterAttributes
    {
        PassByValue = 0x00,
        PassByAddress = 0x01,
        Expression = 0x02,
        VariableNumber = 0x04,
        GroupMember = 0x08
    }

    /// <summary>
    /// The opcode bytes of UelOpcodes, as the interpreter switches on them.
    /// </summary>
    public enum UelOpcodeValue : byte
    {
        Nop = 0x00,
        Call = 0x01,
        Jump = 0x02,
        JumpTrue = 0x03,
        JumpFalse = 0x04,
        PushDataRefValue = 0x05,
        LiteralDataRef8 = 0x06,
        LiteralDataRef16 = 0x07,
        LiteralExpression = 0x08,
        LiteralString = 0x09,
        LiteralBool = 0x0A,
        LiteralInt32 = 0x0B,
        LiteralDouble = 0x0C,
        LiteralDecimal = 0x0D,
        LiteralDateTime = 0x0E,
        CallRuntime = 0x0F,
        Add = 0x40,
        Subtract = 0x41,
        Multiply = 0x42,
        Divide = 0x43,
        Negate = 0x44,
        ConvertInt32 = 0x45,
        ConvertDouble = 0x46,
        ConvertDecimal = 0x47,
        Equal = 0x80,
        NotEqual = 0x81,
        Less = 0x82,
        Greater = 0x83,
        LessEqual = 0x84,
        GreaterEqual = 0x85,
        Not = 0x86,
        And = 0x87,
        Or = 0x88,
        StringConcat = 0xA0,
        Break = 0xEE,
        EndOfCalc = 0xFF
    }
}
