// Stand-in for the web browser control's COM interop (SHDocVw), which has no package: it declares
// only what MainWindow uses, so the window compiles here. To run the window on Windows, reference
// the real interop (Microsoft Internet Controls) in its place in ElleTec.csproj.
namespace SHDocVw {
    /// <summary>
    /// The control's inner browser.
    /// </summary>
    public interface IWebBrowser2 { }

    /// <summary>
    /// The browser events that MainWindow traces.
    /// </summary>
    public interface DWebBrowserEvents2_Event {
        event DWebBrowserEvents2_BeforeScriptExecuteEventHandler BeforeScriptExecute;
        event DWebBrowserEvents2_DownloadCompleteEventHandler DownloadComplete;
        event DWebBrowserEvents2_DownloadBeginEventHandler DownloadBegin;
        event DWebBrowserEvents2_NewProcessEventHandler NewProcess;
        event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;
        event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;
        event DWebBrowserEvents2_NavigateComplete2EventHandler NavigateComplete2;
        event DWebBrowserEvents2_NavigateErrorEventHandler NavigateError;
    }

    public delegate void DWebBrowserEvents2_BeforeScriptExecuteEventHandler(object pDispWindow);
    public delegate void DWebBrowserEvents2_DownloadCompleteEventHandler();
    public delegate void DWebBrowserEvents2_DownloadBeginEventHandler();
    public delegate void DWebBrowserEvents2_NewProcessEventHandler(int lCauseFlag, object pWB2, ref bool Cancel);
    public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object pDisp, ref object URL);
    public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object pDisp, ref object URL,
        ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel);
    public delegate void DWebBrowserEvents2_NavigateComplete2EventHandler(object pDisp, ref object URL);
    public delegate void DWebBrowserEvents2_NavigateErrorEventHandler(object pDisp, ref object URL,
        ref object Frame, ref object StatusCode, ref bool Cancel);
}
