// Stand-in for CefSharp's WinForms browser control (the Chromium engine is not rebuilt): a plain
// control that keeps the address it is given or asked to load, keeps the JavaScript objects
// registered with it (readable through JavascriptObjects), and paints a notice with the address.
// It renders no page, runs no script, calls no registered object and raises none of its events.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        private readonly Dictionary<string, object> javascriptObjects = new Dictionary<string, object>();

        public ChromiumWebBrowser(string address)
        {
            Address = address;
        }

        public string Address { get; private set; }

        public IContextMenuHandler MenuHandler { get; set; }

        /// <summary>The objects registered for the pages, by the name the pages use.</summary>
        public IReadOnlyDictionary<string, object> JavascriptObjects
        {
            get { return javascriptObjects; }
        }

        public event EventHandler<LoadErrorEventArgs> LoadError;

        public event EventHandler<FrameLoadStartEventArgs> FrameLoadStart;

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public void RegisterJsObject(string name, object objectToBind, bool camelCaseJavascriptNames = true)
        {
            javascriptObjects[name] = objectToBind;
        }

        public void Load(string url)
        {
            Address = url;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, "Embedded browser not available: " + Address, Font, ClientRectangle, ForeColor,
                TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
            base.OnPaint(e);
        }
    }
}
