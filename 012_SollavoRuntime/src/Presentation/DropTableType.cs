namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// The kind of a drop table, as its record stores it. No code reads a kind yet: the stored
    /// number is carried through unchanged.
    /// </summary>
    public enum DropTableType
    {
    }
}
