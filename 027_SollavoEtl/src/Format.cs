/*
 * Two shared instances serve as distinct format markers, compared by reference.
 */
namespace Sollavo.Etl
{
    public class Format
    {
        public static Format MeF = new Format();
        public static Format Emf = new Format();

    }
}
