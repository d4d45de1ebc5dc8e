using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using TelroVo.LorviLinDesktop.WebView;

namespace DesktopHost
{
    public static class WebViewCommands
    {
        /// <summary>The desktop program's log: Serilog events written to the console.</summary>
        sealed class ConsoleSink : ILogEventSink
        {
            public void Emit(LogEvent logEvent) => Console.WriteLine(logEvent.Level + ": " + logEvent.RenderMessage());
        }

        /// <summary>The desktop program's message loop: what the window's async calls post runs on it; what they throw ends it.</summary>
        sealed class MessageLoopContext : SynchronizationContext
        {
            readonly WindowsFormsSynchronizationContext loop = new WindowsFormsSynchronizationContext();
            public Exception Failure;
            public override void Post(SendOrPostCallback d, object state) => loop.Post(s =>
            {
                try { d(s); }
                catch (Exception e) { Failure = e; Application.ExitThread(); }
            }, state);
            public override SynchronizationContext CreateCopy() => this;
        }

        /// <summary>WebViewShow url [postdata.txt]: DisplayAsync, or DisplayWithPostDataAsync with the file's form body; runs the window's message loop until it closes.</summary>
        public static int WebViewShow(string[] args)
        {
            Log.Logger = new LoggerConfiguration().WriteTo.Sink(new ConsoleSink()).CreateLogger();
            var loop = new MessageLoopContext();
            SynchronizationContext.SetSynchronizationContext(loop);
            IWebViewBrowser browser = new WebViewBrowser();
            if (args.Length > 1)
                browser.DisplayWithPostDataAsync(args[0], File.ReadAllText(args[1]).Trim());
            else
                browser.DisplayAsync(args[0]);
            Application.Run();
            if (loop.Failure == null)
                return 0;
            Console.WriteLine("window failed: " + loop.Failure.GetType().Name + ": " + loop.Failure.Message);
            return 1;
        }
    }
}
