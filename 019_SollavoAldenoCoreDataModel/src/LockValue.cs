/*
 * Three lock states; Missing (2) is kept apart from Unlocked (0), which is the default.
 */
using System.Reflection;

namespace Sollavo.Aldeno.Core.DataModel
{
    public enum LockValue
    {
        Unlocked = 0,
        Locked = 1,
        Missing = 2
    }
}
