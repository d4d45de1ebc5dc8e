namespace Sollavo.iFirm.Client.Authentication
{
    ///<summary>
    ///Sign in presenter port.
    ///</summary>
    public interface ISignInPresenter
    {
        /// <summary>
        /// Returns a string from the sign-in dialog.
        /// </summary>
        string ShowSignInDialog(string url, string clientIdentifier, string clientSecret);
    }
}
