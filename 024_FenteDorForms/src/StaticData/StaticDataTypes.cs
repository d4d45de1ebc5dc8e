using System;
using System.IO;

namespace FenteDor.Forms.StaticData
{
    /// <summary>What a form is and allows (flags, stored in the module data).</summary>
    [Flags]
    public enum FormAttributes
    {
        None = 0,
        Scratchpad = 0x0001,
        Spawnable = 0x0002,
        Statement = 0x0004,
        Summary = 0x0008,
        Supporting = 0x0010,
        Worksheet = 0x0020,
        Internal = 0x0040,
        SerializationNotAllowed = 0x0080,
        Removable = 0x0100,
        LinkableOnly = 0x0200,
        ForeignParentsAllowed = 0x0400
    }

    /// <summary>What an entry is and allows (flags, stored in the module data).</summary>
    [Flags]
    public enum EntryAttributes
    {
        None = 0,
        CalculationExists = 0x0001,
        RequiredCalculationExists = 0x0002,
        AlwaysCalculated = 0x0004,
        CarryForward = 0x0008,
        ContainsUncalc = 0x0010,
        Spawnable = 0x0020,
        ScratchpadAllowed = 0x0040,
        UserEditNotAllowed = 0x0080,
        IgnoreMaxLength = 0x0100,
        ActivateCalculationOnLoad = 0x0200
    }

    /// <summary>Gives the binary module data (.module) of a package's module.</summary>
    public interface IStaticDataProvider
    {
        Stream GetModuleData(string packageName, string moduleName);
    }
}
