/*
 * Lists the three ordering kinds an XMP array can have.
 */
namespace MELREMEX.Xmp
{
    public enum XmpArraySortType { Ordered, Unordered, Alternative }
}
