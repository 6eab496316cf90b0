// Stand-in for Internet Explorer automation (SHDocVw, COM, Windows only). It holds no browser: a page
// asked for is opened in the desktop's own browser (xdg-open), and no document is ever loaded into it.
using System.Diagnostics;

namespace SHDocVw
{
    public enum tagREADYSTATE
    {
        READYSTATE_UNINITIALIZED = 0,
        READYSTATE_LOADING = 1,
        READYSTATE_LOADED = 2,
        READYSTATE_INTERACTIVE = 3,
        READYSTATE_COMPLETE = 4
    }

    public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object pDisp, ref object URL);

    public class InternetExplorer
    {
        public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

        public tagREADYSTATE ReadyState { get; private set; } = tagREADYSTATE.READYSTATE_UNINITIALIZED;

        public object Document => null;

        public bool Visible { get; set; }

        public int HWND => 0;

        public void Navigate(string URL)
        {
            Process.Start(new ProcessStartInfo("xdg-open", URL) { UseShellExecute = false });
            ReadyState = tagREADYSTATE.READYSTATE_COMPLETE;
            object url = URL;
            DocumentComplete?.Invoke(this, ref url);
        }
    }
}
