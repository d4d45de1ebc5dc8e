// Stand-in for WPF's System.Windows.Visibility (PresentationCore): the sheet view model's
// elements and editors hold it.
namespace System.Windows
{
    public enum Visibility : byte
    {
        Visible = 0,
        Hidden = 1,
        Collapsed = 2,
    }
}
