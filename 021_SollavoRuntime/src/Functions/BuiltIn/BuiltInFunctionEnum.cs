namespace Sollavo.Runtime.Functions.BuiltIn
{
    /// <summary>
    /// Ids of the built-in functions, as LightFunctionLibrary registers them.
    /// </summary>
    public enum BuiltInFunctionEnum
    {
        /// <summary>
        /// The numbers are the ids themselves, not positions; gaps are expected, and no value may
        /// be renumbered.
        /// </summary>
        FIXED = 14,
        VALUE = 0x21,
        FALSE = 0x23,
        COUNTA = 0xa9,
        USDOLLAR = 0xcc,
        VER = 0x161,
        CKDGT = 0x1b6,
        WBGET = 0x1c2,
        WBCOUNT = 0x1e2,
        USERLINK = 0x1ec,
        USERLIST = 0x1ed,
        WASACTIVE = 0x1f1,
        WATERMARK = 500,
        VALIDATORNAME = 0x207,
        VALIDATE = 0x208,
        CONCATOP = 0x3ec,
        GreaterThan = 0x3ed,
        GreaterThanOrEqual = 0x3ee,
        Equal = 0x3f1,
        Intersect = 0x3f7,
    }
}
