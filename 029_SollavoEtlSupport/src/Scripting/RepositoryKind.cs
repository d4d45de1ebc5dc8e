/*
 * Declares two enums: the kinds of repository and the repository providers.
 */
namespace Sollavo.Etl.Support.Scripting
{
    public enum RepositoryKind
    {
        Slot,

        Binding,

        Schema,
    }

    public enum RepositoryProvider
    {
        Kman,

        Schema,

        EtlTarget,
    }
}
