/*
 * Opens a public vehicle search page in Internet Explorer through COM and fills the body number
 * into its VIN field once the page has loaded. The static Show method creates an instance holding
 * the body number and URL, then calls Run. The DocumentComplete handler writes the field, then
 * makes the browser visible and brings it to the foreground.
 */
using Fendezo.Muitine.Core.Document;
using mshtml;
using SHDocVw;
using System;
using System.Runtime.InteropServices;

namespace Fendezo.Muitine.Customs.Bd
{
    public partial class RegitraForm
    {
        private string bodyNo;

        private InternetExplorer ie;

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        private string link = "";
        private RegitraForm(string bodyNumber)
        {
            link = string.Format(@"https://www.eregitra.lt/viesa/paiesk/Index.php");
            bodyNo = bodyNumber;
        }

        private void Ie_DocumentComplete(object pDisp, ref object URL)
        {
            // DocumentComplete can fire once for each frame, so the field is filled only when the
            // whole browser reports it is complete.
            if (ie.ReadyState == tagREADYSTATE.READYSTATE_COMPLETE)
            {
                IHTMLDocument3 doc3 = (ie.Document as IHTMLDocument3);
                if (doc3 != null)
                {
                    IHTMLElementCollection select = doc3.getElementsByName("VIN");
                    if (select.length > 0)
                    {
                        IHTMLElement el = select.item() as IHTMLElement;
                        el.setAttribute("value", bodyNo);
                    }
                }
            }
            // The window is shown and brought forward even when the page has no VIN field or is
            // still loading.
            ie.Visible = true;
            SetForegroundWindow((IntPtr)ie.HWND);
        }

        public static void Show(string bodyNumber)
        {
            RegitraForm form = new RegitraForm(bodyNumber);
            form.Run();
        }
    }
}
