namespace Sollavo.Runtime.Descriptors
{
    /// <summary>
    /// Ids of the runtime text and date functions, as LightFunctionLibrary registers them.
    /// </summary>
    public enum RuntimeFunctionID
    {
        DOLLAR = 13,
        EXACT = 0x75,
        FIND = 0x7c,
        FINDB = 0xcd,
        DBCS = 0xd7,
        CONCATENATE = 0x150,
        EXCL = 0x160,
        FIXLEN = 0x163,
        CONCAT = 0x165,
        DATEADIF = 0x1bf,
        DATEPLUS = 0x1c1,
        DOSNAME = 0x1d7,
        EFXVAL = 0x202,
    }
}
