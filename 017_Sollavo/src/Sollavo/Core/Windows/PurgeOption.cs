/*
 * Names purge modes with explicit values; None is 0, so default(PurgeOption) is None.
 */
namespace Sollavo.Core.Windows
{
    public enum PurgeOption
    {
        None = 0,
        Defaults = 1,
        NonDefaults = 2,
        NoChildItems = 3,
        NoCommands = 4
    }
}
