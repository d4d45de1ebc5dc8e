namespace DesktopHost
{
    /// <summary>
    /// The CA business plug-in (CA.Business.Default.Submission.dll) is not created by the desktop
    /// program: the packager loads it from Control/MeF/Packager/Plugins. Its job runs through 037's
    /// command: SubmissionPackage examples/001_CABusinessDefault/submission.xml.
    /// </summary>
    public static class CaBusinessDefaultCommands
    {
    }
}
