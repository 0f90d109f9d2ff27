// Stand-in for the CefSharp embedded Chromium browser (its native engine does not run under Mono
// on Linux): the interfaces, enums and event args that the project's browser forms name. The
// context-menu handler is kept by the browser but never called; no page is ever loaded.
namespace CefSharp
{
    public interface IWebBrowser
    {
    }

    public interface IBrowser
    {
    }

    public interface IFrame
    {
        bool IsMain { get; }
    }

    public interface IContextMenuParams
    {
    }

    public interface IRunContextMenuCallback
    {
    }

    public interface IMenuModel
    {
        bool Clear();
    }

    public enum CefMenuCommand
    {
        NotFound = -1
    }

    public enum CefEventFlags
    {
        None = 0
    }

    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);

        bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);

        void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame);

        bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback);
    }

    public enum CefErrorCode
    {
        None = 0,
        Aborted = -3
    }

    public class LoadErrorEventArgs : System.EventArgs
    {
        public CefErrorCode ErrorCode { get; set; }

        public IFrame Frame { get; set; }
    }

    public class FrameLoadStartEventArgs : System.EventArgs
    {
    }

    public class FrameLoadEndEventArgs : System.EventArgs
    {
    }
}
