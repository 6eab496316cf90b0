/*
 * Shows an HTML summary of a BD document in a 1200 by 500 window. Initialize takes the document
 * from the event args' DataSource. GetControl renders it with BdSummaryViewRenderer into a browser
 * that fills the form.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Markup;
using System.Drawing;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.Bd.Summary;

namespace Fendezo.Muitine.Customs.BD.Summary
{
    public class BdSummaryUiModelForm : UiModelForm
    {
        private DataSourceEventArgs eventArgs;
        BDDocument bd;
        public BdSummaryUiModelForm()
        {
            UiFormStyle = UiFormStyle.EditModalWithResizeAndMinimize;
            CloseOnEscape = true;
            InitialSize = new Size(1200, 500);
        }

        public void Initialize(Factory factory, 
                                DataSourceEventArgs eventArgs)
        {
            this.eventArgs = eventArgs;
            eventArgs.Cancel = true;
            // The cast uses as, so a data source that is not a BDDocument leaves bd null, and it
            // is passed to the renderer that way.
            bd = (eventArgs.DataSource as BDDocument);
            base.Initialize(factory);
        }
        
        /// <summary>
        /// Same placement as the help form: directly below the event area and as wide as that area,
        /// or centred when there are no event args.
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
            MuitineFormMarkdownRenderer renderer = new BdSummaryViewRenderer(bd, null);
            renderer.Run();
            var browser = Factory.UserInterface.WebBrowsers.WebBrowser;
            browser.UiDockStyle = UiDockStyle.Fill;
            browser.DocumentText = renderer.Result;

            IUiForm form = base.GetControl() as IUiForm;
            form.BackColor = Color.White;
            // The form itself is also set to centre, keep its saved location and use the 1200 by
            // 500 initial size again, with automatic sizing turned off.
            form.AutoCenter = true;
            form.IsSaveLocationMode = true;
            form.InitialSize = new Size(1200, 500);
            form.AutoAdjustDimensions = false;
            form.AddControl(browser);
            return form;
        }

    }
}
