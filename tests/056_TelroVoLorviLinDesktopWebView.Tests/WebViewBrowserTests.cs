/*
 * Checks that WebViewBrowser, when it cannot show a page, logs a single Error event through
 * Serilog's static logger and passes the same exception to the caller's SynchronizationContext.
 * The test installs a collecting sink and a context that runs posted callbacks at once and keeps
 * what they throw, then restores the previous context. Both the plain display and the display with
 * post data are run through that path.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using TelroVo.LorviLinDesktop.WebView;
using Xunit;

namespace TelroVoLorviLinDesktopWebView.Tests
{
    public class WebViewBrowserTests
    {
        sealed class Sink : ILogEventSink
        {
            public readonly List<LogEvent> Events = new List<LogEvent>();
            public void Emit(LogEvent logEvent) => Events.Add(logEvent);
        }

        /// <summary>Runs what is posted at once and keeps what it throws, as the caller's message loop would get it.</summary>
        sealed class CallerContext : SynchronizationContext
        {
            public Exception Thrown;
            public override void Post(SendOrPostCallback d, object state)
            {
                // Callbacks run synchronously on the posting thread, so the exception is kept by
                // the time the asserts look at it.
                try { d(state); }
                catch (Exception e) { Thrown = e; }
            }
        }

        // No WebView2 runtime here: both jobs stop where the browser environment is created, which
        // is the error path they share.
        [Theory]
        [InlineData(null)]
        [InlineData("a=\u00e9")]
        public void AFailedDisplayIsLoggedAndRethrownToTheCaller(string postData)
        {
            var sink = new Sink();
            // Replaces the process-wide logger, which every later log call also goes to.
            Log.Logger = new LoggerConfiguration().WriteTo.Sink(sink).CreateLogger();
            var context = new CallerContext();
            var previous = SynchronizationContext.Current;
            // Installed before the browser is created and called, so the failure is posted to this
            // context.
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                IWebViewBrowser browser = new WebViewBrowser();
                // The returned tasks are not awaited; the failure is observed only through the
                // context and the sink.
                if (postData == null)
                    browser.DisplayAsync("http://127.0.0.1:1/");
                else
                    browser.DisplayWithPostDataAsync("http://127.0.0.1:1/", postData);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            Assert.NotNull(context.Thrown);
            var logged = Assert.Single(sink.Events);
            Assert.Equal(LogEventLevel.Error, logged.Level);
            // The logged exception is the same instance that reached the caller, not a wrapper.
            Assert.Same(context.Thrown, logged.Exception);
            Assert.StartsWith("Exception attempting to display WebView2", logged.RenderMessage());
        }
    }
}
