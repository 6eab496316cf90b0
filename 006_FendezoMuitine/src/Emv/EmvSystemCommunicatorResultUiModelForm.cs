/*
 * Shows the outcome of an EMV communicator run: the error, the execution log, the generated XML
 * and the XML diff. A ribbon offers a button that turns the result into a support mail message.
 * GetControl picks the panes from the result and the test-mode flag, nests them in split
 * containers and docks the ribbon on top. OnAfterFormLoad then walks that splitter tree and
 * centres each divider. GetControl reads dataSource, so the form is meant to be built through the
 * constructor that takes a result.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Core.Support;
using Fendezo.Muitine.Emv.Messages;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Muitine.Resources;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Fendezo.Muitine.Emv
{
    public class EmvSystemCommunicatorResultUiModelForm : UiModelForm
    {
        private IUiRibbonButton sendButton;
        private IUiRibbon ribbon;
        private IUiControl dataControl;
        /// <summary>
        /// Set only by the result-taking constructor. It is read by every pane builder and by
        /// SendByMail.
        /// </summary>
        private readonly EmvSystemCommunicatorResult dataSource;

        protected override string GetCaption()
        {
            return Lang.GetString(nameof(Lang.EmVartaiBukle));
        }
        public EmvSystemCommunicatorResultUiModelForm()
        {
            this.UiFormStyle = UiFormStyle.DataSheet;
            this.InitialSize = new System.Drawing.Size(900, 700);
            this.Text = Lang.GetString(nameof(Lang.AtvykimoPranesimas));
            this.CloseOnEscape = true;
        }

        public EmvSystemCommunicatorResultUiModelForm(EmvSystemCommunicatorResult dataSource) : this()
        {
            this.dataSource = dataSource;
        }

        /// <summary>
        /// The splitters are adjusted after the base load has created the control tree. The finally
        /// block makes sure layout is resumed even if the base load throws.
        /// </summary>
        public override void OnAfterFormLoad()
        {
            try
            {
                this.SuspendLayout();
                base.OnAfterFormLoad();

                ConfigureSplitters(this.dataControl as IUiSplitContainer);
            }
            finally
            {
                this.ResumeLayout(false);
            }
        }
        /// <summary>
        /// Recursively puts each divider at half the splitter's size and stops at any panel that is
        /// not a splitter. For example, a horizontal splitter with a client height of 600 gets
        /// distance 300. GetSplitterControl sets Panel1MinSize to 0, so the guard passes whenever
        /// the client height is above zero.
        /// </summary>
        void ConfigureSplitters(IUiSplitContainer splitter)
        {
            if (splitter == null)
                return;
            if (splitter.IsHorizontalOrientation)
            {
                if (splitter.Panel1MinSize < splitter.ClientSize.Height)
                    splitter.TrySetSplitterDistance(splitter.ClientSize.Height / 2);
            }
            else
            {
                if(splitter.Panel1MinSize < splitter.ClientSize.Height)
                    splitter.TrySetSplitterDistance(splitter.ClientSize.Width / 2);
            }

            ConfigureSplitters(splitter.UiPanel1 as IUiSplitContainer);
            ConfigureSplitters(splitter.UiPanel2 as IUiSplitContainer);
        }
        public override IUiControl GetControl()
        {
            IUiForm result = base.GetControl() as IUiForm;
            // Outside test mode the window is a centred 800x600 one whose location is not saved.
            if (!MuitineApplication.Environment.IsTestMode)
            {
                result.IsSaveLocationMode = false;
                result.AutoCenter = true;
                result.Size = new System.Drawing.Size(800, 600);
            }


            List<IUiContainer> controls = new List<IUiContainer>();
            if (!MuitineApplication.Environment.IsTestMode)
            {
                // Outside test mode only one pane is shown: the exception when there is one,
                // otherwise the log when present.
                if (dataSource.Exception != null)
                    controls.Add(GetExceptionContainer());
                else
                    if (dataSource.FullExecuteLog != null)
                        controls.Add(GetLogContainer());
                
            }
            else
            {
                // In test mode every available pane is added in a fixed order: error, log, XML,
                // diff. That gives at most four panes.
                if (dataSource.Exception != null)
                    controls.Add(GetExceptionContainer());
                if (dataSource.FullExecuteLog != null)
                    controls.Add(GetLogContainer());
                if (dataSource.GeneratedXmlContents != null)
                    controls.Add(GetXmlViewContainer());
                if (dataSource.XmlCompareInfo != null)
                    controls.Add(GetCompareInfoContainer());
            }
            // Panes are nested into split containers for one to four parts. With none, an empty
            // panel is shown.
            if (controls.Count == 0)
                controls.Add(this.Factory.UserInterface.Containers.Panel);
            // One pane is used directly. Two panes share one horizontal splitter. With three, the
            // first two go into an inner splitter of default orientation, and that pair and the
            // third share a horizontal outer splitter. With four, two inner pairs are combined in
            // a horizontal outer splitter.
            if (controls.Count == 1)
                this.dataControl = controls[0];
            else if (controls.Count == 2)
                this.dataControl = GetSplitterControl(controls[0], controls[1], true);
            else if (controls.Count == 3)
                this.dataControl = GetSplitterControl(GetSplitterControl(controls[0], controls[1]), controls[2], true);
            else if (controls.Count == 4)
                this.dataControl = GetSplitterControl(GetSplitterControl(controls[0], controls[1]), GetSplitterControl(controls[2], controls[3]), true);

            // The ribbon is docked to the top and the data control fills the remaining area.
            this.ribbon = this.GetToolbar();
            this.ribbon.UiDockStyle = UiDockStyle.Top;
            this.dataControl.UiDockStyle = UiDockStyle.Fill;
            result.AddControl(this.dataControl);
            result.AddControl(this.ribbon);            
            return result;
        }


        /// <summary>
        /// Each splitter starts with both panels shown, no auto-scroll and minimum sizes of 0.
        /// These minimums let ConfigureSplitters move the divider freely.
        /// </summary>
        private IUiControl GetSplitterControl(IUiControl firstControl, IUiControl secondControl, bool isHorizontal = false)
        {
            IUiSplitContainer result = this.Factory.UserInterface.Containers.SplitControl;

            result.Initialize();
            result.IsHorizontalOrientation = isHorizontal;

            result.UiPanel1 = firstControl;
            result.UiPanel1.UiDockStyle = UiDockStyle.Fill;

            result.UiPanel2 = secondControl;
            result.UiPanel2.UiDockStyle = UiDockStyle.Fill;
            result.Panel1Collapsed = false;
            result.Panel2Collapsed = false;
            result.UiPanel1AutoScroll = false;
            result.UiPanel2AutoScroll = false;
            result.Panel1MinSize = 0;
            result.Panel2MinSize = 0;
            return result;
        }
        private IUiContainer GetCompareInfoContainer()
        {
            string text = dataSource.XmlCompareInfo.GetText();
            return GetTextContainer("Diff", text);
        }
        private IUiContainer GetTextContainer(string caption, string text)
        {
            return GetInfoContainer(caption, () =>
            {
                // Monospace font keeps the columns of logs, XML and diffs aligned.
                IUiBindableControl diffControl = this.Factory.UserInterface.TextBoxes.EditBox;
                diffControl.ReadOnly = true;
                diffControl.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, diffControl.Font.Size);
                string txt = text;
                // Only the last 20000 characters are shown. For example, a 25000-character log
                // becomes Substring(5000), so the newest tail stays visible.
                if (txt.Length > 20000)
                    txt = txt.Substring(Math.Max(txt.Length - 20000, 0));
                diffControl.Text = txt;
                return diffControl;
            });
        }
        private IUiContainer GetInfoContainer(string caption, Func<IUiControl> controlGetter)
        {
            IUiContainer infoContainer = this.Factory.UserInterface.Containers.Panel;
            IUiGroupSeparator groupSeparator = this.Factory.UserInterface.Containers.GradientGroupSeparator;
            groupSeparator.Initialize();
            groupSeparator.Caption = caption;
            groupSeparator.UiDockStyle = UiDockStyle.Top;
            // The content is built through the delegate, docked to fill and added before the
            // top-docked caption separator.
            IUiControl dataControl = controlGetter();
            dataControl.UiDockStyle = UiDockStyle.Fill;
            infoContainer.AddControl(dataControl);
            infoContainer.AddControl(groupSeparator);
            return infoContainer;
        }
        private IUiContainer GetXmlViewContainer()
        {
            // The generated XML bytes are decoded as UTF-8 and reformatted before display.
            string text = XmlUtilities.BeutifyXML(Encoding.UTF8.GetString(dataSource.GeneratedXmlContents));
            return GetTextContainer("Xml", text);
        }
        private IUiContainer GetLogContainer()
        {
            string text = dataSource.ExecuteLog;
            return GetTextContainer("Log",text); 
        }
        private IUiContainer GetExceptionContainer()
        {
   
            string caption = "Error";

  
            return GetInfoContainer(caption, () =>
            {
                // An EmvSystemException is converted to its XML form and shown as HTML in a
                // browser control. Any other exception is shown as read-only text from
                // Utilities.GetDisplayMessage.
                EmvSystemException emvException = dataSource.Exception as EmvSystemException;

                if(emvException!=null)
                {
                    EmvSystemExceptionXml saveable = EmvSystemExceptionXml.FromEmvSystemException(emvException);
                    IUiWebBrowser result = Factory.UserInterface.WebBrowsers.WebBrowser;
                    result.DocumentText = saveable.ToHtml();
                    return result;
                }
                else
                {
                    IUiControl result = Factory.UserInterface.TextBoxes.EditBox;
                    ((result as IUiBindableControl)).ReadOnly = true;
                    result.Text = Utilities.GetDisplayMessage(dataSource.Exception, 2);
                    return result;
                }
            });
        }




        /// <summary>
        /// Builds a large ribbon button. A given bitmap has its white made transparent and is
        /// scaled to 24x24 and 16x16 images. A click handler is attached only when an action is
        /// supplied.
        /// </summary>
        private IUiRibbonButton GetButton(Bitmap bitmap, string caption, string tooltip, Action action = null)
        {
            IUiRibbonButton result = this.Factory.UserInterface.Toolbars.RibbonButton;

            result.UiMinSizeMode = UiRibbonElementSizeMode.Large;
            result.UiMaxSizeMode = UiRibbonElementSizeMode.Large;
            if (bitmap != null)
            {
                bitmap.MakeTransparent(Color.White);
                result.Image = bitmap.GetThumbnailImage(24, 24, null, IntPtr.Zero);
                result.SmallImage = bitmap.GetThumbnailImage(16, 16, null, IntPtr.Zero);
            }
            if (action != null)
                result.Click += (sender, e) => action();
            result.ToolTipText = tooltip;
            result.Text = caption;
            return result;
        }
        private IUiRibbon GetToolbar()
        {
            IUiRibbon result = this.Factory.UserInterface.Toolbars.Ribbon;

            // Errors while building the tab, panel or button are shown to the user, and the ribbon
            // is still returned, possibly without its button.
            try
            {
               
                result.Size = new Size(600, 75);
                result.UiDockStyle = UiDockStyle.Top;
                result.CaptionBarVisible = false;

                IUiRibbonTab mainTab = this.Factory.UserInterface.Toolbars.RibbonTab;
                result.UiTabs.Add(mainTab);

                IUiRibbonPanel panel = this.Factory.UserInterface.Toolbars.RibbonPanel;
                panel.Text = "";
                mainTab.UiPanels.Add(panel);

                this.sendButton = GetButton(Fendezo.Framework.Resources.BitmapResources.mail_send, Lang.GetString(nameof(Lang.SENDOMESSAGE)), Lang.GetString(nameof(Lang.SiustiIFendezo)), () => SendByMail());
                panel.UiItems.Add(sendButton);
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
            return result;
        }

        private void SendByMail()
        {
            try
            {
                // Copies the communicator result into a support mail message and opens it in a
                // modal edit dialog. Any error while filling or showing it is reported instead of
                // being thrown.
                SupportMailMessage message = new SupportMailMessage();
                message.FillFromEmvCommunicatorResult(this.dataSource);
                UiSystem.ShowDialog(() =>
                {
                    SupportMailMessageUiModelForm editForm = new SupportMailMessageUiModelForm(null);
                    editForm.Initialize(UiSystem.Instance.Factory, message);
                    IUiForm form = editForm.GetControl() as IUiForm;
                    return form;
                });
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }
    }
}
