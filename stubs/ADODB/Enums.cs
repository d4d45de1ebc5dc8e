// Stand-in for ADODB's enums (ActiveX Data Objects interop): the values 012's legacy store names,
// with ADO's own numbers.
namespace ADODB
{
    public enum CursorTypeEnum
    {
        adOpenStatic = 3,
    }

    public enum LockTypeEnum
    {
        adLockReadOnly = 1,
    }

    public enum CursorLocationEnum
    {
        adUseServer = 2,
    }

    [System.Flags]
    public enum ConnectModeEnum
    {
        adModeRead = 1,
        adModeShareDenyNone = 16,
    }
}
