/*
 * Shows a helpasbd help record as HTML in a small window. Initialize stores the triggering event
 * args and the help record. SetStyle places the window just below the area given by those args.
 * GetControl renders the record and displays it in a browser that fills a fixed 900 by 210 form.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification.HelpasBd;
using Fendezo.Muitine.Core.Markup;
using Fendezo.Muitine.Customs.Bd.Help;
using System.Drawing;

namespace Fendezo.Muitine.Customs.BD.Help
{
    public class ShowBdHelpUiModelForm : UiModelForm
    {
        private DataSourceEventArgs eventArgs;
        private helpasbd help;
        public ShowBdHelpUiModelForm()
        {
            UiFormStyle = UiFormStyle.ToolbarWithNoResizeStayTop;
            CloseOnEscape = true;
        }

        public void Initialize(Factory factory,
                                DataSourceEventArgs eventArgs,
                                helpasbd helpas)
        {
            this.eventArgs = eventArgs;
            // The event args are marked cancelled before the base initialization runs.
            eventArgs.Cancel = true;
            help = helpas;
            base.Initialize(factory);
        }

        /// <summary>
        /// Anchors the window below the area: with an area at (100, 50) sized 300 by 20, the
        /// rectangle starts at (100, 70) and is 300 wide and 0 high. Without event args the form is
        /// centred instead.
        /// </summary>
        public override void SetStyle(IUiForm form)
        {

            if (eventArgs != null)
            {
                var formWidth = eventArgs.Area.Width;
                var formX = eventArgs.Area.Location.X;

                var rect = new Rectangle(new Point(formX, eventArgs.Area.Location.Y + eventArgs.Area.Height), new Size(formWidth, 0));
                form.AdjustLocationByControlRectangle(rect);
            }
            else
                AutoCenter = true;
        }

        public override IUiControl GetControl()
        {
            MuitineFormMarkdownRenderer renderer = new ShowBdHelpHtmlViewRenderer(help, null);
            renderer.Run();
            var browser = Factory.UserInterface.WebBrowsers.WebBrowser;
            browser.UiDockStyle = UiDockStyle.Fill;
            browser.DocumentText = renderer.Result;

            IUiForm form = base.GetControl() as IUiForm;
            form.BackColor = Color.White;
            form.AutoAdjustDimensions = false;
            form.AddControl(browser);
            form.Size = new Size(900, 210);
            return form;
        }

    }
}
