using System.Runtime.InteropServices;

namespace FenteDor.LorviLin.Interview
{
    /// <summary>
    /// What the desktop program calls to run the client interview; it returns the forms to remove.
    /// </summary>
    [ComVisible(true), Guid("3B7E2A91-5C64-4F08-9D1A-E6C2B8F47D35")]
    public interface ILorviLinInterview
    {
        string CreateInterview(bool training, string efin, string tin, string interviewStates);
    }
}
