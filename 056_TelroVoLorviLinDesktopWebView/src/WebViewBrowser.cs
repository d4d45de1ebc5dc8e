/*
 * Exposes a COM-visible browser that opens each page in a new WinForms window hosting a WebView2
 * control. Both display methods size a Form from Width and Height, create a WebView2 environment,
 * wait for the control's core to initialize, then navigate and show the form. The POST variant
 * sends UTF-8 form-encoded content and keeps browser data under the local application data folder.
 * The webView field is overwritten by every call, so the closing handler acts on whichever control
 * was created last.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Serilog;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;

namespace TelroVo.LorviLinDesktop.WebView;

[ComVisible(true)]
[Guid("7391ce98-b10d-426f-a239-3b89f8686e8b")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
public interface IWebViewBrowser
{
    /// <summary>
    /// Implemented as async void, so callers regain control at the first await and never observe
    /// completion.
    /// </summary>
    void DisplayWithPostDataAsync(string url, string content);
    void DisplayAsync(string uri);
}

[ComVisible(true)]
[Guid("5E03E6F9-ACBF-4936-B775-90AB9A47FB99")]
[ClassInterface(ClassInterfaceType.None)]
public sealed class WebViewBrowser : IWebViewBrowser
{
    private readonly ILogger _log = Log.ForContext<WebViewBrowser>();
    private WebView2 webView;

    public int Width { get; set; } = 1024;
    public int Height { get; set; } = 768;

    public async void DisplayWithPostDataAsync(string url, string content)
    {
        try
        {
            var form = new Form()
            {
                Width = Width,
                Height = Height,
                ShowIcon = false,
            };

            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TelroVo", "LorviLin", "WebView");
            var env = await CoreWebView2Environment.CreateAsync(null, folder, null);
            webView = new WebView2() { Dock = DockStyle.Fill };
            form.Controls.Add(webView);
            form.FormClosing += FormClosing;

            var contentBytes = new UTF8Encoding().GetBytes(content);
            // The capacity is only an initial size; the stream grows when the UTF-8 bytes
            // outnumber the characters.
            var postDataStream = new MemoryStream(content.Length);
            postDataStream.Write(contentBytes, 0, contentBytes.Length);
            // Rewinding lets WebView2 read the body from its start rather than from the end.
            postDataStream.Seek(0, SeekOrigin.Begin);

            // CoreWebView2 stays null until this completes, so the request can only be built
            // afterwards.
            await webView.EnsureCoreWebView2Async(env);

            var request = webView.CoreWebView2.Environment
                .CreateWebResourceRequest(url, "POST", postDataStream, "Content-Type: application/x-www-form-urlencoded");
            webView.CoreWebView2.NavigateWithWebResourceRequest(request);

            webView.Show();
            form.Show();
        }
        catch (Exception e)
        {
            _log.Error(e, "Exception attempting to display WebView2: {Message}", e.Message);
            throw;
        }
    }

    private async void FormClosing(object sender, FormClosingEventArgs e)
    {
        // Errors are logged and swallowed, and closing is not cancelled, so the form closes while
        // clearing runs.
        try
        {
            await webView?.CoreWebView2?.Profile?.ClearBrowsingDataAsync();
        }
        catch (Exception error)
        {
            _log.Error(error, "Exception when clearing WebView data: {Message}", error.Message);
        }
    }

    public async void DisplayAsync(string uri)
    {
        try
        {
            var form = new Form()
            {
                Width = Width,
                Height = Height,
                ShowIcon = false,
            };

            // A null user data folder leaves the location to the WebView2 default.
            var env = await CoreWebView2Environment.CreateAsync(null, null, null);
            webView = new WebView2() { Dock = DockStyle.Fill };
            form.Controls.Add(webView);
            form.FormClosing += FormClosing;

            await webView.EnsureCoreWebView2Async(env);
            webView.CoreWebView2.Navigate(uri);

            webView.Show();
            form.Show();
        }
        catch (Exception e)
        {
            _log.Error(e, "Exception attempting to display WebView2: {Message}", e.Message);
            throw;
        }
    }
}
