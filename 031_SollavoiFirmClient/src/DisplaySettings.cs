namespace Sollavo.iFirm.Client
{
    ///<summary>
    ///How a URL presenter shows a page.
    ///</summary>
    public class DisplaySettings
    {
        public static DisplaySettings Default => new DisplaySettings();

        /// <summary>
        /// True: a failure to show the page is thrown to the caller; false: the window shows an error message.
        /// </summary>
        public bool ThrowOnError { get; set; }
    }
}
