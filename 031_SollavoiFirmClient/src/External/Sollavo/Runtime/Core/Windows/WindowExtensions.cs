using System;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Sollavo.Runtime.Core.Windows
{
    public static class WindowExtensions
    {
        /// <summary>
        /// Shows the window modally once the current dispatcher operation has finished.
        /// </summary>
        public static Task<bool?> ShowDialogAsync(this Window window)
        {
            return window.Dispatcher.InvokeAsync(() => window.ShowDialog()).Task;
        }

        /// <summary>
        /// Navigates the frame and completes when the page has loaded; a failed load completes with its exception.
        /// </summary>
        public static Task NavigateAsync(this Frame frame, Uri url)
        {
            var result = new TaskCompletionSource<bool>();
            LoadCompletedEventHandler loaded = null;
            NavigationFailedEventHandler failed = null;
            loaded = (s, e) => { frame.LoadCompleted -= loaded; frame.NavigationFailed -= failed; result.TrySetResult(true); };
            failed = (s, e) => { frame.LoadCompleted -= loaded; frame.NavigationFailed -= failed; e.Handled = true; result.TrySetException(e.Exception); };
            frame.LoadCompleted += loaded;
            frame.NavigationFailed += failed;
            frame.Navigate(url);
            return result.Task;
        }

        /// <summary>
        /// Closes the window when the page in the frame returns a result, until disposed.
        /// </summary>
        public static IDisposable AutoCloseWindowOnResult(this Frame frame, Window window)
        {
            NavigatedEventHandler navigated = (s, e) =>
            {
                var page = e.Content as PageFunction<bool>;
                if (page != null)
                    page.Return += (p, r) => window.DialogResult = r.Result;
            };
            frame.Navigated += navigated;
            return Disposable.Create(() => frame.Navigated -= navigated);
        }
    }
}
