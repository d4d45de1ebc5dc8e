/*
 * Flag values for four disclosure kinds. Each value is a distinct power of two, so Bank |
 * FeeCollect is 5, and 0 means none are set.
 */
using System;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Flags]
    public enum DisclosureFlags
    {
        NoDisclosureFlagsSet =      0,
        Bank =                      1,
        AuditShield =               2,
        FeeCollect =                4,
        RegionalOffice =            8,
    }
}
