namespace Sollavo.Etl.Support.Kman.Data
{
    /// <summary>
    /// The copy the template's slots are read with where they name none: 0, no particular copy,
    /// since a binding names a form and entry rather than one copy of them.
    /// </summary>
    internal static class KManExtensionNamespace
    {
        public const int Base = 0;
    }
}
