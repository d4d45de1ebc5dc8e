// Stand-in for the desktop program's count of invalid two-factor codes, kept in its Wrapper
// assembly: the program raises it after a code is refused, and the code screen reads it.
namespace Wrapper
{
    public static class InvalidTotpCodeCounter
    {
        public static int InvalidCodeCounter { get; set; }
    }
}
