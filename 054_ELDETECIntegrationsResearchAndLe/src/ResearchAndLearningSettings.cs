using System.Runtime.InteropServices;

namespace ELDETEC.Integrations.ResearchAndLearning.Interop
{
    [
        ComVisible(true),
        Guid("7B7F0D54-53B8-4930-82CA-70E3117A17A5"),
        ClassInterface(ClassInterfaceType.None)
    ]
    public class ResearchAndLearningSettings : IResearchAndLearningSettings
    {
        /// <summary>
        /// Passed to the authorizer through ResearchLinkSettingsProvider when Initialize runs.
        /// </summary>
        public string UserName { get; set; }
        public string Password { get; set; }
        public string IpAddress { get; set; }
        /// <summary>
        /// Set by the COM client; with no user name and password, true alone makes the settings valid.
        /// </summary>
        public bool IsIpAddressAllowed { get; set; }
    }
}
