/*
 * Shows a popup with an H7 summary of an HxDocument, rendered by H7SummaryViewRenderer into a web
 * browser control. Initialize must run before the form is shown, because it stores the event args
 * and document that SetStyle and GetControl read.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Markup;
using Fendezo.Muitine.IMdas.Hx;
using System.Drawing;

namespace Fendezo.Muitine.IMdas.Summary
{
    public class H7SummaryUiModelForm : UiModelForm
    {
        private DataSourceEventArgs eventArgs;

        private HxDocument hx;

        public H7SummaryUiModelForm()
        {
            UiFormStyle = UiFormStyle.Popup;
            CloseOnEscape = true;
            InitialSize = new Size(1200, 500);            
        }

        public void Initialize(Factory factory, DataSourceEventArgs eventArgs)
        {
            this.eventArgs = eventArgs;
            // Marks the triggering event as handled, so the caller's own default action does not
            // run.
            eventArgs.Cancel = true;
            // If DataSource is not an HxDocument, hx is null and the renderer receives null.
            hx = eventArgs.DataSource as HxDocument;
            base.Initialize(factory);
        }

        public override void SetStyle(IUiForm form)
        {
            if (eventArgs != null) {
                int width = eventArgs.Area.Width;
                int xCtrlLoc = eventArgs.Area.Location.X;
                // A zero-height strip directly under the triggering area, with its X and width, so
                // the popup is placed just below that control.
                Rectangle controlLocation = new Rectangle(
                    new Point(xCtrlLoc, eventArgs.Area.Location.Y + eventArgs.Area.Height),
                    new Size(width, 0));

                form.AdjustLocationByControlRectangle(controlLocation);
            } else
                AutoCenter = true;
        }

        public override IUiControl GetControl()
        {
            var renderer = new H7SummaryViewRenderer(hx);
            renderer.Run();
            var webBrowser = Factory.UserInterface.WebBrowsers.WebBrowser;
            webBrowser.UiDockStyle = UiDockStyle.Fill;
            // The renderer's Result becomes the HTML shown in the browser.
            webBrowser.DocumentText = renderer.Result;

            var form = base.GetControl() as IUiForm;
            form.BackColor = Color.White;
            form.AutoCenter = true;
            form.IsSaveLocationMode = true;
            form.InitialSize = new Size(1200, 500);
            
            form.AddControl(webBrowser);

            return form;
        }
    }
}
