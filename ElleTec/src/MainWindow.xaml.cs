/*
 * Hosts a WPF WebBrowser and delays the first real navigation. NavigateTo first loads about:blank;
 * once that load finishes, InitialControlSetup reads the control's inner IWebBrowser2 by
 * reflection, hooks its events to trace logging, and calls NavigateTo again with the stored path.
 * The next Navigated event raises OnFirstNavigated and then unhooks itself. The isSetup, lastPath
 * and internalBrowser fields carry state between these steps, so setup must finish before paths
 * load directly.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using NLog;
using SHDocVw;

namespace ElleTec {
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        
        /// <summary>
        /// Invoked only once when the window is first navigated to.
        /// </summary>
        public event Action OnFirstNavigated = () => { };

        public MainWindow() {
            Log.Trace(".ctor");
            InitializeComponent();
            Log.Trace(".ctor done");
        }

        /// <summary>
        /// Before setup, the requested path is only stored in lastPath and about:blank is loaded
        /// instead; InitialControlSetup later calls back here with that stored path.
        /// </summary>
        public void NavigateTo(string path) {
            Log.Trace($"NavigateTo({path})");
            lastPath = path;
            if (!isSetup) {
                Browser.Navigated += InitialControlSetup;
                Browser.Source = new Uri("about:blank");
            } else
                Browser.Source = new Uri(path);
        }

        /// <summary>
        /// Runs once, on the about:blank load: takes the control's inner browser, hooks its events,
        /// then loads the address asked for.
        /// </summary>
        private void InitialControlSetup(object sender, System.Windows.Navigation.NavigationEventArgs e) {
            Log.Trace("InitialControlSetup");
            // Unhooks itself first so the later navigation to lastPath does not run setup a second
            // time.
            Browser.Navigated -= InitialControlSetup;
            // Reads the WebBrowser's non-public _axIWebBrowser2 field by reflection; if no such
            // field exists, GetField returns null and the GetValue call throws.
            internalBrowser = (IWebBrowser2) typeof(WebBrowser)
                .GetField("_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(Browser);
            var wbEvents2 = (DWebBrowserEvents2_Event) internalBrowser;
            wbEvents2.BeforeScriptExecute += WbEvents2_BeforeScriptExecute;
            wbEvents2.DownloadComplete += WbEvents2_OnDownloadComplete;
            wbEvents2.DownloadBegin += WbEvents2_DownloadBegin;
            wbEvents2.NewProcess += WbEvents2_NewProcess;
            wbEvents2.DocumentComplete += WbEvents2_DocumentComplete;
            wbEvents2.BeforeNavigate2 += WbEvents2_BeforeNavigate2;
            wbEvents2.NavigateComplete2 += WbEvents2_NavigateComplete2;
            wbEvents2.NavigateError += WbEvents2OnNavigateError;
            // isSetup is set and OnNavigated is hooked before the NavigateTo call, so that call
            // takes the direct branch and its completed load raises OnFirstNavigated.
            isSetup = true;
            Browser.Navigated += OnNavigated;
            NavigateTo(lastPath);
        }

        private void OnNavigated(object sender, System.Windows.Navigation.NavigationEventArgs e) {
            Log.Trace("OnNavigated");
            // Unhooks on its first call, so OnFirstNavigated is raised only once.
            Browser.Navigated -= OnNavigated;
            OnFirstNavigated();
        }

        // ReSharper disable once InconsistentNaming
        private void WbEvents2_BeforeScriptExecute(object pDispWindow) => 
            Log.Trace("WbEvents2_BeforeScriptExecute");

        private void WbEvents2_OnDownloadComplete() => 
            Log.Trace("WbEvents2_OnDownloadComplete");

        private void WbEvents2_DownloadBegin() => 
            Log.Trace("WbEvents2_DownloadBegin");

        // ReSharper disable once InconsistentNaming
        private void WbEvents2_NewProcess(int lCauseFlag, object pWB2, ref bool Cancel) => 
            Log.Trace($"WbEvents2_NewProcess: lCauseFlag: {lCauseFlag}, pWB2: <object of type {pWB2.GetType().Name}>");

        /// <summary>
        /// When the COM url value is not a string, url as string gives null and the log line ends
        /// empty.
        /// </summary>
        private void WbEvents2_DocumentComplete(object pDisp, ref object url) => 
            Log.Trace($"WbEvents2_DocumentComplete: {url as string}");

        // ReSharper disable once InconsistentNaming
        private void WbEvents2_BeforeNavigate2(object pDisp, ref object url, 
            ref object Flags, ref object TargetFrameName, 
            ref object PostData, ref object Headers, 
            ref bool Cancel) => 
            Log.Trace($"WbEvents2_BeforeNavigate2: {url as string} {pDisp == internalBrowser}");

        private void WbEvents2_NavigateComplete2(object pDisp, ref object url) => 
            Log.Trace($"WbEvents2_NavigateComplete2: {url as string}");

        private void WbEvents2OnNavigateError(
            object pDisp, ref object url, 
            ref object frame, ref object statusCode, 
            ref bool cancel) => 
            Log.Trace($"WbEvents2OnNavigateError: {url as string}");

        /// <summary>
        /// Stays null until InitialControlSetup assigns it; BeforeNavigate2 compares pDisp against
        /// it.
        /// </summary>
        private IWebBrowser2 internalBrowser;

        /// <summary>
        /// Remains false until InitialControlSetup has hooked the browser events.
        /// </summary>
        private bool isSetup;
        private string lastPath;
    }
}
