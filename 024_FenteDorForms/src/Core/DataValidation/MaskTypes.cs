using System;

namespace FenteDor.Forms.Core.DataValidation
{
    /// <summary>How a mask character is matched and shown (flags).</summary>
    [Flags]
    public enum MaskCharacterAttributes
    {
        None = 0,
        Literal = 0x01,
        Optional = 0x02,
        Uppercase = 0x04,
        Lowercase = 0x08,
        DisplayOnly = 0x10,
        Expandable = 0x20,
        CharacterOffset = 0x40
    }

    /// <summary>Where the current position of a mask is.</summary>
    public enum MaskPosition
    {
        AtStart,
        InData,
        AtEnd
    }

    /// <summary>Whether a value must pass all of an entry's validators, or one of them.</summary>
    public enum ValidatorMatchRequirement
    {
        All,
        One
    }
}
