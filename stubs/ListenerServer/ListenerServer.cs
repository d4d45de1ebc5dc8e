// The request loop the stand-in servers share (linked into each of their projects): it listens
// on http://127.0.0.1:<port><path>, hands each request to the server's Handle on a background
// thread, and stops when the server is disposed.
using System;
using System.Net;
using System.Threading;

namespace Stubs
{
    public abstract class ListenerServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();

        /// <summary>Called at the end of a server's constructor, once its fields are set.</summary>
        protected void Start(int port, string path = "/")
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + path);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        protected abstract void Handle(HttpListenerContext context);

        /// <summary>A server's Main: prints the banner and serves until the process is ended.</summary>
        protected static int Run(IDisposable server, string banner)
        {
            using (server)
            {
                Console.WriteLine(banner);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                Handle(context);
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
