//  Stand-in for the browser engine that Mono's WebBrowser control loads (MONO_BROWSER_ENGINE=webkit
//  loads the assembly mono-webkit), which Debian doesn't ship. It reads pages, follows the list of
//  pages visited and raises the engine's load events with each page's URL; it draws nothing and
//  runs no script. What the control never calls throws NotSupportedException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private List<Uri> visited = new List<Uri>();
        private int current = -1;
        private IDocument document;

        //  Mono's control makes the HtmlDocument behind its DocumentTitle only when its Document
        //  property is read; the control on Windows needs no such read, so it is made here first
        //  thing when a page completes.
        public bool Load(IntPtr handle, int width, int height)
        {
            System.Windows.Forms.WebBrowser control = (System.Windows.Forms.WebBrowser)Control.FromHandle(handle);
            control.DocumentCompleted += delegate { HtmlDocument page = control.Document; };
            return true;
        }

        public void Activate() { }
        public void Deactivate() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Resize(int width, int height) { }
        public void Shutdown() { }
        public void ExecuteScript(string script) { throw new NotSupportedException(); }
        public void Render(byte[] data) { throw new NotSupportedException(); }
        public void Render(string html) { throw new NotSupportedException(); }
        public void Render(string html, string uri, string contentType) { throw new NotSupportedException(); }

        public IDocument Document { get { return document; } }
        public bool Initialized { get { return true; } }
        public INavigation Navigation { get { return this; } }
        public bool Offline { get; set; }
        public IWindow Window { get { throw new NotSupportedException(); } }

        public event AlertEventHandler Alert;
        public event ContextMenuEventHandler ContextMenuShown;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event EventHandler Focus;
        public event NodeEventHandler KeyDown;
        public event NodeEventHandler KeyPress;
        public event NodeEventHandler KeyUp;
        public event LoadCommitedEventHandler LoadCommited;
        public event LoadFinishedEventHandler LoadFinished;
        public event LoadStartedEventHandler LoadStarted;
        public event NodeEventHandler MouseClick;
        public event NodeEventHandler MouseDoubleClick;
        public event NodeEventHandler MouseDown;
        public event NodeEventHandler MouseEnter;
        public event NodeEventHandler MouseLeave;
        public event NodeEventHandler MouseMove;
        public event NodeEventHandler MouseUp;
        public event NavigationRequestedEventHandler NavigationRequested;
        public event Mono.WebBrowser.ProgressChangedEventHandler ProgressChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event StatusChangedEventHandler StatusChanged;

        //  a local path (backslashes allowed), a file:, http: or about: URL; no scheme means http
        public void Go(string url)
        {
            String absolute = url;
            if (Path.IsPathRooted(url))
                absolute = "file://" + url.Replace('\\', '/');
            else if (!url.Contains("://") && !url.StartsWith("about:"))
                absolute = "http://" + url;
            Uri uri;
            if (!Uri.TryCreate(absolute, UriKind.Absolute, out uri))
                uri = new Uri("about:blank");
            visited.RemoveRange(current + 1, visited.Count - current - 1);
            visited.Add(uri);
            current++;
            open(uri);
        }

        public bool Back()
        {
            if (!CanGoBack)
                return false;
            current--;
            open(visited[current]);
            return true;
        }

        public bool Forward()
        {
            if (!CanGoForward)
                return false;
            current++;
            open(visited[current]);
            return true;
        }

        public bool CanGoBack { get { return current > 0; } }
        public bool CanGoForward { get { return current < visited.Count - 1; } }
        public int HistoryCount { get { return visited.Count; } }

        public void Go(int index) { throw new NotSupportedException(); }
        public void Go(int index, bool relative) { throw new NotSupportedException(); }
        public void Go(string url, LoadFlags flags) { throw new NotSupportedException(); }
        public void Home() { throw new NotSupportedException(); }
        public void Reload() { throw new NotSupportedException(); }

        //  the control refreshes when it is enabled or disabled; the page read stays, and as on
        //  Windows a refresh raises no load events. A load ends before Go returns: nothing to stop.
        public void Reload(ReloadOption option) { }
        public void Stop() { }

        private void open(Uri uri)
        {
            String url = uri.AbsoluteUri;
            LoadStartedEventArgs start = new LoadStartedEventArgs(url, "");
            if (LoadStarted != null)
                LoadStarted(this, start);
            if (start.Cancel)
                return;
            String html = read(uri);
            Match title = Regex.Match(html, "<title>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            document = (IDocument)new PageDocument(url, WebUtility.HtmlDecode(title.Groups[1].Value.Trim())).GetTransparentProxy();
            if (LoadCommited != null)
                LoadCommited(this, new LoadCommitedEventArgs(url));
            if (StatusChanged != null)
                StatusChanged(this, new StatusChangedEventArgs("Done", 0));
            if (LoadFinished != null)
                LoadFinished(this, new LoadFinishedEventArgs(url));
        }

        //  a page that can't be read is an empty document
        private static String read(Uri uri)
        {
            try
            {
                if (uri.IsFile)
                    return File.ReadAllText(uri.LocalPath);
                using (WebClient client = new WebClient())
                    return client.DownloadString(uri);
            }
            catch (System.Exception)
            {
                return "";
            }
        }

        //  the loaded page as the control reads it: its Url and Title, nothing else
        class PageDocument : RealProxy
        {
            private String url;
            private String title;

            public PageDocument(String url, String title) : base(typeof(IDocument))
            {
                this.url = url;
                this.title = title;
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                if (call.MethodName == "get_Url")
                    return new ReturnMessage(url, null, 0, null, call);
                if (call.MethodName == "get_Title")
                    return new ReturnMessage(title, null, 0, null, call);
                return new ReturnMessage(new NotSupportedException(call.MethodName), call);
            }
        }
    }
}
