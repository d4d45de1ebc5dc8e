using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

using Sollavo.Runtime.Core;
using Sollavo.Runtime.Core.Windows;
using Sollavo.iFirm.Client.Authentication;
using Sollavo.iFirm.Client.Wpf;

namespace Sollavo.iFirm.Client
{
    public class WpfWindowOAuth2Presenter : IUrlPresenter
    {
        /// <param name="iFirmContext">Authentication context, initialized with a valid access_token and scope.</param>
        /// <param name="tokenRefresher">Token refresher is used if the access token starts to expire.</param>
        /// <param name="dispatcher">The dispatcher that owns the thread this object context needs be bound to. Defaults to the <see cref="Dispatcher"/> for the current thread.</param>
        public WpfWindowOAuth2Presenter(IOAuth2Context iFirmContext, IOAuth2TokenRefresher tokenRefresher, Dispatcher dispatcher = null)
        {
            _dispatcher = dispatcher ?? Dispatcher.CurrentDispatcher;

            if (iFirmContext == null)
                throw new ArgumentNullException("iFirmContext", "iFirmContext is null.");
            if (tokenRefresher == null)
                throw new ArgumentNullException("tokenRefresher", "tokenRefresher is null.");

            _tokenRefresher = tokenRefresher;
            _iFirmContext = iFirmContext;
        }
        
        /// <summary>Renders the URL <paramref name="targetUrl"/> within a modal dialog.</summary>
        /// <returns>A <see cref="Task"/> whose result is the result of calling <see cref="Window.ShowDialog"/>.</returns>
        public Task<bool?> ShowAsync(Uri targetUrl, DisplaySettings displaySettings = null)
        {
            // WPF windows must be created on the dispatcher's thread. Calls from other threads are
            // marshalled and the nested task unwrapped.
            if (_dispatcher.CheckAccess())
                return ShowAsyncImpl(targetUrl, displaySettings ?? DisplaySettings.Default);
            return _dispatcher.InvokeAsync(() => ShowAsyncImpl(targetUrl, displaySettings ?? DisplaySettings.Default)).Task.Unwrap();
        }

        private async Task<bool?> ShowAsyncImpl(Uri targetUrl, DisplaySettings displaySettings)
        {
            var vm = new BrowserWindowViewModel(displaySettings);
            var window = new BrowserWindow { DataContext = vm, Owner = Application.Current?.GetCurrentActiveWindow() };
            try
            {
                if (!_iFirmContext.HasValidAccessToken())
                    _iFirmContext = await _tokenRefresher.RefreshAsync(_iFirmContext);

                Uri url = GetUrl(_iFirmContext.SiteUri, _iFirmContext.AccessToken, targetUrl);
                try
                {
                    // 401 is the only code for which we carry out the clear access token logic.
                    await window.Frame.NavigateAsync(url);
                }
                catch (WebException ex) when (((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Unauthorized)
                {
                    // After a 401 the token is cleared and refreshed, and navigation is repeated
                    // once. Failure of the retry falls to the outer catch.
                    _iFirmContext.ClearAccessToken();
                    _iFirmContext = await _tokenRefresher.RefreshAsync(_iFirmContext);

                    url = GetUrl(_iFirmContext.SiteUri, _iFirmContext.AccessToken, targetUrl);
                    await window.Frame.NavigateAsync(url);
                }
                // The returned disposable is released once the dialog returns.
                using (window.Frame.AutoCloseWindowOnResult(window))
                    return await window.ShowDialogAsync();
            }
            catch
            {
                // With ThrowOnError off, any failure still shows the dialog, flagged to display an
                // error, and returns its result.
                if (displaySettings.ThrowOnError)
                    throw;

                vm.DisplayErrorMessage = true;
                return await window.ShowDialogAsync();
            }
        }

        private static Uri GetUrl(Uri siteUrl, string accessToken, Uri targetUrl)
        {
            // Both values are URL-encoded, so "/apm/x?a=1" becomes "%2Fapm%2Fx%3Fa%3D1". The
            // leading '/' in the format replaces any path in siteUrl.
            return new Uri(siteUrl, string.Format(AuthUrlFormat, WebUtility.UrlEncode(accessToken), WebUtility.UrlEncode(targetUrl.ToString())));
        }
        
        private IOAuth2Context _iFirmContext;
        private readonly IOAuth2TokenRefresher _tokenRefresher;
        private readonly Dispatcher _dispatcher;
        private const string AuthUrlFormat = "/2/login/token/?t={0}&r={1}";
    }
}
