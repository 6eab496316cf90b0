/*
 * Builds and drives a preview screen for an external order. At the top is a header with the PIN
 * and a clickable URL; below it a vertical split holds a grid of the order's documents and an HTML
 * browser. Reading BaseInfoContainer for the first time builds the whole layout, creating both
 * split containers and the grid descriptor, and hooks grid selection so the browser re-renders.
 * The HTML comes from serializing the chosen document's customs message to XML and running it
 * through an XSLT file. LoadSplitterDistances and SaveSplitterDistances need that layout and the
 * loaded parameters; when called too early, their catch blocks swallow the failure and nothing
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.Core.Messages;
using System.IO;
using Fendezo.Muitine.Core.Orm;
using System.Xml;
using Fendezo.Klevas.Core.Application;
using System.Drawing;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Framework.Core.Application;

namespace Fendezo.Muitine.ExternalOrder
{
    public class ExternalOrderUiModelController : UiModelController<ExternalOrderDescriptor>
    {
        /// <summary>
        /// GetTemporaryFiles returns this same list instance, so callers share it with the
        /// controller.
        /// </summary>
        List<string> temporaryFiles = new List<string>();

        /// <summary>
        /// Overwritten on every GetHeadHtml call that has a customs message, so it holds the XML of
        /// the most recently rendered document.
        /// </summary>
        string xmlString = null;

        #region public properties

        #region UI

        Lazy<IUiModelControl> clrnNumTextBox;
        public IUiModelControl ClrnNumTextBox => clrnNumTextBox.Value;

        Lazy<IUiControl> baseInfoContainer;
        public IUiControl BaseInfoContainer => baseInfoContainer.Value;

        Lazy<IUiControl> documentHeadPreview;
        public IUiControl DocumentHeadPreview => documentHeadPreview.Value;

        Lazy<IUiWebBrowser> documentBodyPreview;
        public IUiWebBrowser DocumentBodyPreview => documentBodyPreview.Value;

        IUiSplitContainer splitControl;
        IUiSplitContainer splitControl2;

        IUiControl downPanel;

        #endregion UI

        #region engine

        ExternalOrderUiModelListDescriptor descriptor;

        ExternalOrderDocument selectedMessage;
        /// <summary>
        /// Falls back to the first document when nothing was assigned; the fallback is cached once
        /// found, but with an empty Documents list it stays null and re-queries on each read.
        /// </summary>
        public ExternalOrderDocument SelectedMessage
        {
            get
            {
                if (selectedMessage == null)
                    selectedMessage = dataSource.Documents.FirstOrDefault();
                return selectedMessage;
            }
            private set => selectedMessage = value;
        }

        #endregion engine

        #endregion public properties

        #region user data

        /// <summary>
        /// Per-user values under "MdasPreview": the vertical one positions splitControl2 (grid
        /// versus browser), the horizontal one positions splitControl (header versus lower area).
        /// Both stay null until LoadSplitterDistances runs.
        /// </summary>
        ParameterEngineCore<int> verticalSplitterDistance;
        ParameterEngineCore<int> horizontalSplitterDistance;
        #endregion user data

        #region private fields

        /// <summary>
        /// Used as both the splitter position and the header's minimum size, replacing the 150
        /// minimum set when the layout is built.
        /// </summary>
        const int DefaultHorizontalSplitterDistance = 70;

        #endregion private fields

        #region constructors

        public ExternalOrderUiModelController(Factory factory, IOrmDataRow dataEngine)
            : base(factory, dataEngine) { }

        public ExternalOrderUiModelController() { }

        #endregion constructors

        #region Initialize

        protected override void InitializeControls()
        {
            base.InitializeControls();

            // Bound to the "clrnnum" column of the data source; created only when ClrnNumTextBox
            // is first read.
            clrnNumTextBox = new Lazy<IUiModelControl>(() =>
            {
                IUiModelControl ctr = GetControl("ClrnNumTextBox", Lang.GetString("NumberLRN"), Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                ctr.SetBinding(dataSource, "clrnnum");
                return ctr;
            });

            // PIN and URL text are captured once when the Lazy is evaluated, so later changes to
            // the data source do not update the header. The link sits at y=25, directly under the
            // caption.
            documentHeadPreview = new Lazy<IUiControl>(() =>
            {
                IUiContainer container = Factory.UserInterface.Containers.EditContainer;
                container.AutoScroll = false;

                IUiControl tb = Factory.UserInterface.TextBoxes.CaptionTextBox;
                tb.Text = "PIN: " + dataSource.Pin;

                IUiControl link = GetLink(" Url: " + dataSource.Url, new Point(0, 25), RunWebPortal);

                container.AddControl(tb);
                container.AddControl(link);

                return container;
            });

            documentBodyPreview = new Lazy<IUiWebBrowser>(() =>
            {
                var browser = Factory.UserInterface.WebBrowsers.WebBrowser;
                return browser;
            });

            // заголовок
            baseInfoContainer = new Lazy<IUiControl>(() =>
            {
                // Reading DocumentHeadPreview here and calling AddLeftPanelWithSplitter below are
                // what create the header, splitControl2 and the descriptor; nothing else in this
                // class builds them.
                splitControl = Factory.UserInterface.Containers.SplitControl;
                splitControl.Initialize();
                splitControl.IsHorizontalOrientation = true;
                // Keeps the header height fixed while the window resizes, so the lower area takes
                // the extra space.
                splitControl.IsFirstPanelFixed = true;
                splitControl.UiPanel1 = DocumentHeadPreview;
                splitControl.Panel1MinSize = 150;
                splitControl.UiPanel1.UiDockStyle = UiDockStyle.Fill;

                downPanel = AddLeftPanelWithSplitter();

                splitControl.UiPanel2 = downPanel;
                splitControl.UiPanel2.UiDockStyle = UiDockStyle.Fill;
                splitControl.Panel1Collapsed = false;

                splitControl.Panel2Collapsed = false;
                splitControl.UiPanel1AutoScroll = false;
                splitControl.UiPanel2AutoScroll = false;
                splitControl.UiDockStyle = UiDockStyle.Fill;

                return splitControl;
            });
        }

        #endregion Initialize

        #region Controls

        /// <summary>
        /// Returns a transparent link with the click handler already attached; the caller positions
        /// it by the given location.
        /// </summary>
        IUiControl GetLink(string caption, Point location, EventHandler eventHandler)
        {
            IUiControl link = Factory.UserInterface.Buttons.Link;
            link.BackColor = Color.Transparent;
            link.Text = caption;
            link.Click += eventHandler;
            link.Location = location;
            return link;
        }

        private void RunWebPortal(object sender, EventArgs e) =>
            RunDefaultBrowser(dataSource.Url);

        private void RunDefaultBrowser(string uri)
        {
            try
            {
                Fendezo.Klevas.Core.Application.UiSystem.OpenAddress(uri);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // Only a Win32Exception with this error code is shown; any other Win32Exception is
                // silently dropped, while every other exception type goes to the box.
                if (ex.ErrorCode == -2147467259)
                    UiExceptionBox.Show(ex, null);
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex, null);
            }
        }

        /// <summary>
        /// Applies the default 70 first, then a stored value only when it is positive; the stored
        /// default of 0 therefore means "keep 70". Example: a stored horizontal value of 220 moves
        /// the splitter to 220, while 0 leaves it at 70.
        /// </summary>
        public void LoadSplitterDistances()
        {
            try
            {
                splitControl.TrySetSplitterDistance(DefaultHorizontalSplitterDistance);
                splitControl.Panel1MinSize = DefaultHorizontalSplitterDistance;

                verticalSplitterDistance = FendezoApplication.EnvironmentCore.GetUserParameter<int>(
                    "VerticalSplitter", 0, "", "MdasPreview");
                horizontalSplitterDistance = FendezoApplication.EnvironmentCore.GetUserParameter<int>(
                    "HorizontalSplitter", 0, "", "MdasPreview");

                if (horizontalSplitterDistance > 0)
                    splitControl.TrySetSplitterDistance(horizontalSplitterDistance);

                if (verticalSplitterDistance > 0)
                    splitControl2.TrySetSplitterDistance(verticalSplitterDistance);
            }
            catch { }
        }

        /// <summary>
        /// Writes the current positions back into the user parameters; if Load never ran, the null
        /// parameters throw and the catch ignores it.
        /// </summary>
        public void SaveSplitterDistances()
        {
            try
            {
                verticalSplitterDistance.Value = splitControl2.SplitterDistance;
                horizontalSplitterDistance.Value = splitControl.SplitterDistance;
            }
            catch { }
        }

        private void OnDataChange(DataChangeEventArgs data)
        {
            if (data is null) { }
        }

        /// <summary>
        /// With no data source or no documents, the first panel is cleared, no browser or grid is
        /// added, and descriptor stays null, so no selection handler is attached.
        /// </summary>
        public IUiControl AddLeftPanelWithSplitter()
        {

            splitControl2 = Factory.UserInterface.Containers.SplitControl;
            splitControl2.Initialize();
            splitControl2.IsHorizontalOrientation = false;

            splitControl2.UiDockStyle = UiDockStyle.Fill;

            if ((dataSource == null) || (dataSource.Documents.Count == 0))
                splitControl2.UiPanel1 = null;
            else
            {
                splitControl2.UiPanel1 = AddDescButton();

                splitControl2.UiPanel1.UiDockStyle = UiDockStyle.Fill;
                // Shows the first document right away, because the selection handler fires only on
                // later changes.
                if (SelectedMessage != null)
                    documentBodyPreview.Value.DocumentText = GetHeadHtml(SelectedMessage);
                splitControl2.UiPanel2 = DocumentBodyPreview;
                splitControl2.UiPanel2.UiDockStyle = UiDockStyle.Fill;

                splitControl2.UiPanel1AutoScroll = false;
                // Subscribes only after AddDescButton has assigned descriptor, which the handler
                // reads.
                descriptor.GridContents.SelectedRowChanged += GridContents_SelectedRowChanged;
            }

            return splitControl2;
        }

        /// <summary>
        /// Creates the descriptor over the data source's documents and docks its grid control to
        /// fill the returned panel; the descriptor field is replaced on each call.
        /// </summary>
        IUiContainer AddDescButton()
        {
            IUiContainer container = Factory.UserInterface.Containers.Panel;

            descriptor = new ExternalOrderUiModelListDescriptor(
                     dataSource.Documents);

            descriptor.Initialize(Factory);

            var related = descriptor.GetControl();

            container.AddControl(related);
            related.UiDockStyle = UiDockStyle.Fill;

            return container;
        }

        /// <summary>
        /// Path.Combine with an empty second part returns the work directory unchanged.
        /// </summary>
        public virtual string TemporaryDirectory
        {
            get =>
                Path.Combine(((ApplicationEnvironmentCore)MuitineApplication.Environment).WorkDirectory, "");
        }

        /// <summary>
        /// Reads the selection from the descriptor's control rather than from the arguments; a
        /// missing or non-document selection renders an empty page, clearing the browser.
        /// </summary>
        private void GridContents_SelectedRowChanged(object record, EventArgs e)
        {
            ExternalOrderDocument message = descriptor.Control.SelectedObject as ExternalOrderDocument;


            string htmlBody = "";

            if (message != null)
                htmlBody = GetHeadHtml(message);
            try
            {
                documentBodyPreview.Value.DocumentText = htmlBody;
                splitControl2.Refresh();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns an empty string for a null record or a record without a customs message.
        /// Otherwise it serializes the message and transforms it with mdas.xslt from the XSLT
        /// directory, using the EMV system directory for resources.
        /// </summary>
        private string GetHeadHtml(ExternalOrderDocument record, bool disablePdf = false)
        {
            string html = "";
            if (record != null)
            {
                if (record.CustomsMessage != null)
                {
                    xmlString = CustomsSystem.ToXmlString(record.CustomsMessage, true);

                    string sourceXml;
                    string resourcesDirectory = MuitineApplication.Environment.EmvModule.EmvSystemDirectory;
                    sourceXml = Path.Combine(MuitineApplication.Environment.EmvModule.XsltDirectory, @"mdas.xslt");

                    // Both readers are disposed after Run, so the transformed result is taken
                    // inside the using blocks.
                    using (TextReader reader = new StringReader(xmlString))
                    {
                        using (XmlReader emvDocumentReader = XmlReader.Create(reader))
                        {
                            MessageTranformator transformator = new MessageTranformator(MuitineApplication.Environment);
                            transformator.SetTransform(sourceXml, resourcesDirectory);
                            transformator.SetSource(emvDocumentReader);
                            transformator.Run();
                            html = transformator.Result;
                        }
                    }
                }
                // Strips every "ATTH" occurrence from the output; on an empty result this leaves
                // it empty.
                html = html.Replace("ATTH", "");
            }
            return html;
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by the caller affect the controller's
        /// list.
        /// </summary>
        public List<string> GetTemporaryFiles()
        {
            return temporaryFiles;
        }

        #endregion Controls
    }
}
