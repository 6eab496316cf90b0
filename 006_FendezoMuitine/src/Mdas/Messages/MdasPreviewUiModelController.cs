/*
 * Drives the preview screen for one trader log record and its customs messages. The screen is an
 * outer split with a header browser above a lower inner split, which holds a message tree with a
 * toolbar on one side and a body browser on the other. Each message is rendered to HTML by a
 * markup-template renderer or, failing that, by an XSLT transformation of its stored XML. Readable
 * attachments are written to a temporary file and embedded through an iframe or opened with a
 * button. A data-change subscription copies fresh values from communicator results into the bound
 * record and re-renders the header. InitializeControls must run before any control property is
 * read, and BaseInfoContainer must be built before splitter distances are loaded or saved, because
 * that build creates both splits, the tree descriptor and the toolbar buttons.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using Fendezo.Klevas;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Core.Support;
using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.Customs.Module;
using Fendezo.Muitine.Resources;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.IMdas.Messages;
using Fendezo.Muitine.Customs.BD;
using static HX.Emv.CommonLibrary.Query;
using Fendezo.Muitine.Emv;


namespace Fendezo.Muitine.Mdas.Messages
{
    /// <summary>
    /// Binds the preview controls to a TraderLog data source; the inherited dataSource field is the
    /// record whose messages are listed and rendered.
    /// </summary>
    public class MdasPreviewUiModelController : UiModelController<TraderLog> 
    {

        #region Private fields

        /// <summary>
        /// Holds the XML most recently decoded from message storage in GetHeadHtml, on the XSLT
        /// path.
        /// </summary>
        private string xmlString;
        /// <summary>
        /// Returned as the list object itself by GetTemporaryFiles, so callers share it with this
        /// controller.
        /// </summary>
        private List<string> temporaryFiles = new List<string>();

        /// <summary>
        /// The lazy wrappers stay null until InitializeControls assigns them, so reading the
        /// matching property earlier throws a NullReferenceException.
        /// </summary>
        private Lazy<IUiModelControl> clrnNumTextBox;
        private Lazy<IUiControl> baseInfoContainer;
        private Lazy<IUiWebBrowser> documentHeadPreview;
        private Lazy<IUiWebBrowser> documentBodyPreview;
        /// <summary>
        /// Only stored and returned through the PrintDocument property.
        /// </summary>
        private PrintDocument printDocument = null;
        /// <summary>
        /// Outer split, created inside the BaseInfoContainer factory; its position is persisted
        /// under the HorizontalSplitter parameter.
        /// </summary>
        private IUiSplitContainer splitControl;
        /// <summary>
        /// Inner split, created by AddLeftPanelWithSplitter; its position is persisted under the
        /// VerticalSplitter parameter.
        /// </summary>
        private IUiSplitContainer splitControl2;
        private IUiControl downPanel;
        private IUiControl openDocumentButton = null;
        /// <summary>
        /// Stays null when the record has no messages, because AddDescButton is then never called;
        /// OnDataChange checks for this.
        /// </summary>
        private MdasTreeUiModelListDescriptor descriptor;
        /// <summary>
        /// Backing value for SelectedMessage; once filled, the getter's fallbacks are no longer
        /// consulted.
        /// </summary>
        private TraderLogMessages selectedMessage;
        /// <summary>
        /// Path of the last attachment file written by PrepareFileToShow, opened by the
        /// open-document button.
        /// </summary>
        private string pathToDocumentForShowing = "";
        private IUiBindableControl buttonSupa;
        private IUiInputContainer buttonsContainer;
        /// <summary>
        /// Set after the first successful body render, so that re-selecting the same message id can
        /// skip re-rendering.
        /// </summary>
        private bool bodyRendered = false;

        /// <summary>
        /// Loaded by LoadSplitterDistances; SaveSplitterDistances needs them to be loaded first.
        /// </summary>
        private ParameterEngineCore<Int32> verticalSplitterDistance;
        private ParameterEngineCore<Int32> horizontalSplitterDistance;
        /// <summary>
        /// Used as the first-panel size before any saved value is applied, and also becomes the
        /// outer split's Panel1MinSize, replacing the 150 set at construction.
        /// </summary>
        private const int DefaultHorizontalSplitterDistance = 70;

        #endregion

        public MdasPreviewUiModelController(Factory factory, IOrmDataRow dataEngine)
            : base(factory, dataEngine)
        { }

        public MdasPreviewUiModelController() { } //for the Bindings

        #region Properties

        public IUiModelControl ClrnNumTextBox
        {
            get { return clrnNumTextBox.Value; }
        }
        public IUiControl BaseInfoContainer
        {
            get { return baseInfoContainer.Value; }
        }

        public IUiWebBrowser DocumentHeadPreview
        {
            get { return documentHeadPreview.Value; }
        }
        public IUiWebBrowser DocumentBodyPreview
        {
            get { return documentBodyPreview.Value; }
        }

        public PrintDocument PrintDocument
        {
            get { return printDocument; }
            set { printDocument = value; }
        }


        /// <summary>
        /// The getter falls back first to the record's StatusMessage and then to the last entry of
        /// MessagesList, caching whichever it finds; it returns null only when the record has
        /// neither.
        /// </summary>
        public TraderLogMessages SelectedMessage
        {
            get
            {
                if (selectedMessage == null)
                    selectedMessage = dataSource.StatusMessage;

                if (selectedMessage == null)
                    selectedMessage = dataSource.MessagesList.LastOrDefault();

                return selectedMessage;
            }
            // The setter also toggles the toolbar's "S" button, showing it only for messages whose
            // Info reports IsSup.
            private set
            {
                selectedMessage = value;

                if (selectedMessage != null && selectedMessage.Info != null && selectedMessage.Info.IsSup)
                    buttonSupa.Visible = true;
                else if(selectedMessage != null && buttonSupa != null)
                    buttonSupa.Visible = false;
            }
        }

        #endregion

        /// <summary>
        /// Builds lazy factories for every control, so nothing is created until a property is read,
        /// and subscribes to global data-change notifications.
        /// </summary>
        protected override void InitializeControls()
        {
            base.InitializeControls();


            // The text box is bound to the record's clrnnum field.
            clrnNumTextBox = new Lazy<IUiModelControl>(() =>
            {
                IUiModelControl control = GetControl(nameof(ClrnNumTextBox),
                                                     Lang.GetString("NumberLRN"),
                                                     Factory.UserInterface.TextBoxes.TextBox,
                                                     Factory.UserInterface.TextBoxes.TextBox);
                control.SetBinding(dataSource, nameof(dataSource.clrnnum));

                return control;
            });


            // The header is rendered from iMainMessRecord when present; otherwise it uses the
            // earliest message by tmessage that has an empty cmetarel, a non-empty cmetaid and is
            // not an InternalError.
            documentHeadPreview = new Lazy<IUiWebBrowser>(() =>
            {
                IUiWebBrowser control = Factory.UserInterface.WebBrowsers.WebBrowser;
                TraderLogMessages record = dataSource?.iMainMessRecord ?? dataSource?.MessagesList.OrderBy(item => item.tmessage).
                    FirstOrDefault(item => item.cmetarel == "" &&
                                           item.cmetaid != "" &&
                                           item.Info.Message != CustomsMessageNumber.InternalError);
                // A rendering failure is ignored and the browser is still returned, blank;
                // attachment clicks are only wired on the success path.
                try
                {
                    if (record != null)
                    {
                        control.DocumentText = GetHeadHtml(record);
                    }
                    control.CsharpEventRaised += Control_CsharpEventRaised;
                }
                catch
                {
                }

                return control;
            });

            // The body browser starts empty and is filled by GridContents_SelectedRowChanged.
            documentBodyPreview = new Lazy<IUiWebBrowser>(() =>
            {
                IUiWebBrowser control = Factory.UserInterface.WebBrowsers.WebBrowser;
                control.CsharpEventRaised += Control_CsharpEventRaised;

                return control;
            });

            // Reading DocumentHeadPreview here forces the header render, and
            // AddLeftPanelWithSplitter creates splitControl2, the tree and the toolbar as a side
            // effect.
            baseInfoContainer = new Lazy<IUiControl>(() =>
            {
                splitControl = Factory.UserInterface.Containers.SplitControl;
                splitControl.Initialize();
                splitControl.IsHorizontalOrientation = true;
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

            // OnDataChange runs for every global data change and filters for relevant ones itself.
            MuitineApplication.Environment.DataChangeRegistrator.DataChanged += OnDataChange;

        }

        /// <summary>
        /// Handles attachment clicks raised from either browser's HTML, whose message has the form
        /// "tag,number"; for example "Attachment,2" opens the Attachment entry with sequence number
        /// 2.
        /// </summary>
        private void Control_CsharpEventRaised(object sender, EventArgs e)
        {
            // A missing message splits to a single empty token, giving an empty tag and number -1,
            // which finds no attachment and raises the "FileDoesNotExists" error.
            string[] sArray = (e as StringEventArgs)?.StringMessage?.Split(',') ?? "".Split(',');
            string tagName = sArray.FirstOrDefault();
            string attachmentNumber = sArray.LastOrDefault();
            int attachmentNumberInt = int.Parse(string.IsNullOrEmpty(attachmentNumber) ? "-1" : attachmentNumber);

            // Looks the attachment up in the document of the last template render, whether that
            // render was for the header or the body.
            HxDocument hxDocument = htmlFromMdtGenerator?.DataSource as HxDocument;
            AttachmentGroup attachment = GetAttachmentByTagAndSequenceNumber(hxDocument, tagName, attachmentNumberInt);
            if (attachment == null)
                throw new Exception(Lang.GetString("FileDoesNotExists"));
            
            attachment.OpenAttachment();
        }

        /// <summary>
        /// Recognizes exactly three tag names; any other tag, or a null document, yields null.
        /// </summary>
        private AttachmentGroup GetAttachmentByTagAndSequenceNumber(HxDocument hxDocument, string tagName,
            int attachmentNumber)
        {
            AttachmentGroup attachment = null;
            // Attachment and AnswerAttachment are searched directly by sequence number, while
            // RequestedDocumentAttachment returns the MainAnswerAttachment of the requested
            // document with that number.
            if (tagName == "Attachment")
                attachment = hxDocument?.Attachment.FirstOrDefault(it => it.sequenceNumber.Value == attachmentNumber);
            else if (tagName == "AnswerAttachment")
                attachment = hxDocument?.AnswerAttachment.FirstOrDefault(it => it.sequenceNumber.Value == attachmentNumber);
            else if (tagName == "RequestedDocumentAttachment")
                attachment = hxDocument?.Declaration?.RequestedDocument?.FirstOrDefault(it => it.sequenceNumber.Value == attachmentNumber)?.MainAnswerAttachment;

            return attachment;
        }

        /// <summary>
        /// Needs BaseInfoContainer to have been built, since both splits are created there; any
        /// failure is swallowed, leaving the default distance in place.
        /// </summary>
        public void LoadSplitterDistances()
        {
            try
            {
                // The default is applied first, so a missing or zero saved value still leaves the
                // header panel 70 units tall.
                splitControl.TrySetSplitterDistance(DefaultHorizontalSplitterDistance);
                splitControl.Panel1MinSize = DefaultHorizontalSplitterDistance;
                // Each parameter is read per user under the "MdasPreview" group with a default of
                // 0, and only positive values are applied.
                verticalSplitterDistance = FendezoApplication.EnvironmentCore.GetUserParameter<Int32>(FendezoApplication.EnvironmentCore, "VerticalSplitter", 0, "", "MdasPreview");
                horizontalSplitterDistance = FendezoApplication.EnvironmentCore.GetUserParameter<Int32>(FendezoApplication.EnvironmentCore, "HorizontalSplitter", 0, "", "MdasPreview");
                

                if(horizontalSplitterDistance > 0)
                    splitControl.TrySetSplitterDistance(horizontalSplitterDistance);
             
                if(verticalSplitterDistance > 0)
                    splitControl2.TrySetSplitterDistance(verticalSplitterDistance);
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Writes the current distances back into the parameters read by LoadSplitterDistances; if
        /// those were never loaded, the write fails and is silently ignored.
        /// </summary>
        public void SaveSplitterDistances()
        {
            try
            {
                verticalSplitterDistance.Value = splitControl2.SplitterDistance;
                horizontalSplitterDistance.Value = splitControl.SplitterDistance;
            }
            catch 
            {

            }
        }

        /// <summary>
        /// Reacts only to TraderLog changes that carry an EmvSystemCommunicatorResult; all other
        /// notifications return at once.
        /// </summary>
        private void OnDataChange(DataChangeEventArgs data)
        {
            if (data == null)
                return;

            if (data.Type != typeof(TraderLog))
                return;

            EmvSystemCommunicatorResult communicatorResult = data.IdentityObject as EmvSystemCommunicatorResult;

            if (communicatorResult == null)
                return;

            // The refresh is handed to UiSystem.StartNew; it matches this record in LastUpdated by
            // ilogid and does nothing when there is no match.
            UiSystem.StartNew(() =>
             {
                 if (communicatorResult.LastUpdated == null)
                     return;

                 var dataItem = communicatorResult.LastUpdated.FirstOrDefault(item => item.ilogid == dataSource?.ilogid);
                 if (dataItem == null)
                     return;

                 if(dataItem.iMainMessRecord != null)
                 {
                    try
                    {
                        // The header is re-rendered with disablePdf set, so its attachment
                        // placeholders are removed instead of filled.
                        DocumentHeadPreview.DocumentText = GetHeadHtml(dataItem.iMainMessRecord, true);
                    }
                    catch
                    {
                    }
                }
                
                 // Only these fields are copied from the updated item; the cached SelectedMessage
                 // is not replaced.
                 dataSource.MessagesList = dataItem.MessagesList;
                 dataSource.cbuttons = dataItem.cbuttons;
                 dataSource.cmrnnum = dataItem.cmrnnum;
                 dataSource.dmrn = dataItem.dmrn;
                 dataSource.dlsterm = dataItem.dlsterm;
                 dataSource.cstatus = dataItem.cstatus;
                 dataSource.claststat = dataItem.claststat;
                 dataSource.corigstat = dataItem.corigstat;

                 // The document-updated notification is raised before the tree refresh, so the
                 // tree reloads after the record holds the new values.
                 dataSource.PerformNotifyBdDocumentUpdated();

                 if(descriptor != null)
                     descriptor.ListDescriptor.PerformRefreshData();
             });
        }

        /// <summary>
        /// When the record has no messages, an empty split is returned and the tree, toolbar and
        /// open-document button are never created.
        /// </summary>
        public IUiControl AddLeftPanelWithSplitter()
        {

            splitControl2 = Factory.UserInterface.Containers.SplitControl;
            splitControl2.Initialize();
            splitControl2.IsHorizontalOrientation = false;
            splitControl2.UiDockStyle = UiDockStyle.Fill;

            if (DataSource != null && DataSource.MessagesList.Count > 0)
            {

                splitControl2.UiPanel1 = AddDescButton();
                splitControl2.UiPanel1.UiDockStyle = UiDockStyle.Fill;

                splitControl2.UiPanel2 = GetBodyContainer();
                splitControl2.UiPanel2.UiDockStyle = UiDockStyle.Fill;


                splitControl2.UiPanel1AutoScroll = false;
                // Row changes in the tree drive SelectedMessage and the body render.
                descriptor.ListDescriptor.GridContents.SelectedRowChanged += GridContents_SelectedRowChanged;

            }

            return splitControl2;
        }

        /// <summary>
        /// Stacks the hidden open-document button above the body browser inside one panel.
        /// </summary>
        private IUiElement GetBodyContainer()
        {
            IUiContainer bodyContainer = Factory.UserInterface.Containers.Panel;

            openDocumentButton = Factory.UserInterface.Buttons.Button;
            openDocumentButton.Text = Lang.GetString("Atidaryti");
            openDocumentButton.Visible = false;
            // The path is read when the button is clicked, so the button always opens the most
            // recently prepared attachment file.
            openDocumentButton.Click += (sender, e) => UiSystem.OpenAddress(pathToDocumentForShowing);

            bodyContainer.AddControl(openDocumentButton);

            DocumentBodyPreview.UiDockStyle = UiDockStyle.Fill;
            bodyContainer.AddControl(DocumentBodyPreview);
            bodyContainer.UiDockStyle = UiDockStyle.Fill;
            return bodyContainer;
        }

        /// <summary>
        /// Creates the message tree for the record, preselects the current message and adds a
        /// toolbar with five buttons in slots 0 to 4.
        /// </summary>
        private IUiContainer AddDescButton()
        {
            IUiContainer container = Factory.UserInterface.Containers.Panel;

            descriptor = new MdasTreeUiModelListDescriptor(DataSource);
            descriptor.Initialize(Factory);
            IUiControl control = descriptor.GetControl();
            container.AddControl(control);
            control.UiDockStyle = UiDockStyle.Fill;
            // Uses the SelectedMessage getter, not the setter, so the "S" button visibility is not
            // changed here.
            descriptor.ListDescriptor.GridContents.SelectDataRow(SelectedMessage);


            buttonsContainer = Factory.UserInterface.Containers.InputContainer;
            buttonsContainer.Initialize(1, 5);
            buttonsContainer.UiDockStyle = UiDockStyle.Top;

            IUiControl buttonSinchr = Factory.UserInterface.Buttons.PictureButton;
            buttonSinchr.Image = BitmapResources.refresh;
            buttonSinchr.ToolTipText = Lang.GetString("SinchronizuotiSuMdas");
            buttonSinchr.Click += Sinchr;

            IUiControl buttonPrint1 = Factory.UserInterface.Buttons.PictureButton;
            buttonPrint1.Image = BitmapResources.print1;
            buttonPrint1.ToolTipText = Lang.GetString("SpausdintiPranesimus");
            buttonPrint1.Click += PrintDifference;

            IUiControl buttonToFendezo = Factory.UserInterface.Buttons.PictureButton;
            buttonToFendezo.Image = BitmapResources.envelope1;
            buttonToFendezo.ToolTipText = Lang.GetString("SiustiIFendezo");
            buttonToFendezo.Click += (e, obj)=> SendToFendezo(dataSource);

            IUiControl buttonSaveXml = Factory.UserInterface.Buttons.PictureButton;
            buttonSaveXml.Image = Framework.Resources.BitmapResources.Save;
            buttonSaveXml.ToolTipText = Lang.GetString("IssaugotiPasirinktaIFaila");
            buttonSaveXml.Click += SaveXml;

            buttonSupa = Factory.UserInterface.Buttons.PictureButton;
            buttonSupa.Text = "S";
            buttonSupa.ToolTipText = Lang.GetString("SiustiSUPA");
            buttonSupa.MaximumSize = new System.Drawing.Size(20, 22);
            buttonSupa.Resizable = true;
            buttonSupa.Width = 22;
            buttonSupa.Click += SiustiSUPA;

            IUiControl button6 = Factory.UserInterface.Buttons.Button;
            button6.Text = Lang.GetString("Close");
            buttonsContainer.Set(buttonSinchr, 0, 0);
            buttonsContainer.Set(buttonPrint1, 1, 0);
            buttonsContainer.Set(buttonToFendezo, 2, 0);
            buttonsContainer.Set(buttonSaveXml, 3, 0);
            buttonsContainer.Set(buttonSupa, 4, 0);
            // Hidden until the SelectedMessage setter finds a message whose Info reports IsSup.
            buttonSupa.Visible = false;
            container.AddControl(buttonsContainer);

            return container;

        }



        /// <summary>
        /// Builds a filter for the record's customs system with IsSynchronizeFilter set and adds
        /// LRN and MRN only when they are non-empty, then starts a communicator task in Synchronize
        /// mode for the MDAS document type.
        /// </summary>
        private void Sinchr(object sender, EventArgs e)
        {
            CustomsModuleFactory customsModuleFactory = MuitineApplication.Environment.CustomsModule.Factory as CustomsModuleFactory;
            TraderMessagesFilter filter = new TraderMessagesFilter();
            filter.CustomsSystem = dataSource.ExternalSystem;
            filter.IsSynchronizeFilter = true;
            if (!string.IsNullOrEmpty(dataSource.LRN))
            {
                filter.Lrn = dataSource.LRN;
            }
            if (!string.IsNullOrEmpty(dataSource.MRN))
                filter.Mrn = dataSource.MRN;
            
            customsModuleFactory.RunEmvSystemCommunicatorTask(EmvSystemCommunicatorCaller.Avl000Form, TraderApplicationMode.Synchronize, null, null, filter, null, null, true, MuitineDocumentType.Mdas);
        }

        /// <summary>
        /// Offers two print choices: the whole header document, or the currently selected message.
        /// </summary>
        private void PrintDifference(Object sender, EventArgs e)
        {


            ContextMenuModel menuModel = new ContextMenuModel();
            menuModel.Initialize(Factory);

            MenuItemModel deklaracija = new MenuItemModel(Lang.GetString("Deklaracija"), null, null);
            deklaracija.Action = () => DeklaracijaPrint(this);
            menuModel.Items.Add(deklaracija);
            MenuItemModel pirmas = new MenuItemModel(Lang.GetString("EinamasisPranesimas"), null, null);
            pirmas.Action = () => EinamasisPrint();
            menuModel.Items.Add(pirmas);
            menuModel.MenuControl.ShowInScreen();
        }

        /// <summary>
        /// Prints the header browser, which shows the record's main message.
        /// </summary>
        private void DeklaracijaPrint(object sender)
        {
            DocumentHeadPreview.ShowPrintPreviewDialog();
        }

        /// <summary>
        /// Uses a PDF export when the selected message has a PDF template and otherwise prints the
        /// body browser's HTML.
        /// </summary>
        private void EinamasisPrint()
        {
            if (HasPdfTemplate(SelectedMessage))
            {
                // The PDF goes to a temporary name inside the work directory; ThrowsException
                // makes export errors surface instead of producing an empty file.
                CustomsMessagePdfCreator pdfCreator = new CustomsMessagePdfCreator(MuitineApplication.Environment, null)
                {
                    DataSource = SelectedMessage?.CustomsMessage,
                    ResultFile = Path.Combine(MuitineApplication.Environment.WorkDirectory, IOExtension.GetTemporaryFileName("pdf")),
                    ThrowsException = true
                };
                DataTaskEventArgs taskArgs = new DataTaskEventArgs(LangSys.GetString("CBO_EKSPORTAS"), pdfCreator, true);
                UiSystem.RunDataTaskForm(taskArgs, true);
                // Opens the result file after the data task form returns.
                UiSystem.OpenAddress(pdfCreator.ResultFile);
            }
            else
            {
                DocumentBodyPreview.ShowPrintPreviewDialog();
            }
        }

        private bool HasPdfTemplate(TraderLogMessages selectedMessage) { return CustomsMessagePdfCreator.HasPdfTemplate(selectedMessage?.CustomsMessage); }

        /// <summary>
        /// Fills a support mail message from the given record and shows it in a modal form; any
        /// failure is shown in an exception box instead of propagating.
        /// </summary>
        public static void SendToFendezo(TraderLog record)
        {
            try
            {
                SupportMailMessage message = new SupportMailMessage();
                message.FillFromTraderLog(record);


                UiSystem.ShowDialog(() =>
                {
                    SupportMailMessageUiModelForm messageForm = new SupportMailMessageUiModelForm(null);
                    messageForm.Initialize(UiSystem.Instance.Factory, message);

                    return messageForm.GetControl() as IUiForm;
                });
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }

        /// <summary>
        /// Saves the selected message's payload to a file the user chooses; a cancelled dialog
        /// returns an empty name and nothing is written.
        /// </summary>
        private void SaveXml(object sender, EventArgs e)
        {
            try
            {
                if (SelectedMessage == null || SelectedMessage.Storage == null)
                    throw new OrmIntegrityException(Lang.GetString("NeraAktyvausPranesimo"));

                Byte[] data = null;
                string fileName = null;
                ICustomsMessage message = SelectedMessage.CustomsMessage;

                // Messages that carry an attachment save the attachment bytes under its own name;
                // all other messages save their raw stored bytes under the storage file name.
                ICustomsMessageWithAttachment sourceMessage = message as ICustomsMessageWithAttachment;
                if (sourceMessage != null)
                {
                    data = sourceMessage.Attachment;
                    fileName = sourceMessage.AttachmentName;
                }
                else
                {
                    data = SelectedMessage.Storage.Bytes;
                    fileName = Path.GetFileName(SelectedMessage.Storage.FileName);
                }


                if (data == null)
                    throw new OrmIntegrityException(Lang.GetString("NeraAktyvausPranesimo"));

                // The proposed name is passed to the save dialog as its suggestion.
                fileName = Factory.UserInterface.FilePickers.SaveFileNameDialog(fileName);

                if (!String.IsNullOrEmpty(fileName))
                {
                    File.WriteAllBytes(fileName, data);
                    // For IE599LT messages a rendered HTML copy is also written next to the file;
                    // for example "msg.xml" also produces "msg.html". The render uses disablePdf,
                    // so attachment placeholders are stripped.
                    if (SelectedMessage.Info.Type == typeof(IE599LT.IE599LT))
                    {
                        string htmlString = GetHeadHtml(SelectedMessage, true);

                        if (!String.IsNullOrWhiteSpace(htmlString))
                            File.WriteAllText(Path.ChangeExtension(fileName, "html"), htmlString);
                    }

                }
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }

        }

        /// <summary>
        /// Opens a reply form; the choice depends on the record's customs system and the selected
        /// message.
        /// </summary>
        private void SiustiSUPA(object sender, EventArgs e)
        {
            try
            {

                // For IMDAS records it opens an IE904 message form without a request message,
                // whatever message is selected.
                if (base.DataSource.ExternalSystem == CustomsSystemName.IMDAS)
                {
                    UiSystem.ShowDialog(() =>
                    {
                        IMDASMessageForm control = IMDASMessageForm.Get(UiSystem.Instance.Factory, DataSource, CustomsMessageNumber.IE904, requestMessage: null);

                        return control.GetControl() as IUiForm;
                    });
                }
                else
                {
                    // For other systems a selected message with storage is required, and a reply
                    // form is built only from a message whose Info reports IsSup.
                    if (SelectedMessage == null || SelectedMessage.Storage == null)
                        throw new OrmIntegrityException(Lang.GetString("NeraAktyvausPranesimo"));

                    if (SelectedMessage.Info.IsSup)
                    {
                        // A new IESUPALT document is filled from the record and the selected
                        // message read as IESUPLT, then edited in a modal form.
                        NewMdas mdas = new NewMdas(typeof(IESUPALT.IESUPALT)) { IsNew = true };

                        IESUPLT.IESUPLT source = SelectedMessage.CustomsMessage as IESUPLT.IESUPLT;
                        mdas.FillSupa(base.DataSource, source);
                        SupaUiModelForm ff = new SupaUiModelForm(mdas);
                        ff.Initialize(Factory);
                        IUiForm form = (IUiForm)ff.GetControl();
                        form.UiShowDialog();
                    }
                    else
                    {
                        UiWarnBox.Show("Nerastas IESUPLT", Lang.GetString("Grizti"), LangSys.GetString("MSG_DEMESIO"));
                    }
                }
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }
        

        /// <summary>
        /// Combining with an empty string resolves to the work directory itself; the property is
        /// virtual, so derived controllers can return another directory.
        /// </summary>
        public virtual String TemporaryDirectory
        {
            get { return Path.Combine(MuitineApplication.Environment.WorkDirectory, String.Empty); }
        }

        /// <summary>
        /// Updates SelectedMessage from the tree and re-renders the body, unless the same message
        /// id is re-selected after a body has already been rendered.
        /// </summary>
        private void GridContents_SelectedRowChanged(Object record, EventArgs e)
        {
            TraderLogMessages mess = descriptor.ListDescriptor.Control.SelectedObject as TraderLogMessages;
            bool refreshBody = true;
            if (mess != null)
            {
                // Comparison is by imessid, so a different object for the same message still
                // counts as the same selection.
                if(SelectedMessage != null && bodyRendered)
                {
                    if (SelectedMessage.imessid == mess.imessid)
                        refreshBody = false;
                }
                SelectedMessage = mess;
            }
            // When no message object is selected, refreshBody stays true and the body is
            // re-rendered from the cached SelectedMessage.
            if (!refreshBody)
                return;

            string bodyStr = "";
            try
            {
                if (SelectedMessage != null)
                    bodyStr = GetHeadHtml(SelectedMessage);
                // On a failed render the browser keeps its previous content and bodyRendered is
                // not set.
                DocumentBodyPreview.DocumentText = bodyStr;
                bodyRendered = true;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Set only when a markup template is used; after an XSLT render it still holds the earlier
        /// renderer, which attachment clicks then resolve against.
        /// </summary>
        CustomsMessageHtmlViewRenderer htmlFromMdtGenerator;

        /// <summary>
        /// Returns HTML for one message: a template render, otherwise an XSLT render, then
        /// attachment placeholders filled or stripped. It returns an empty string for null records,
        /// for IeEadLt messages without an attachment, and when no stored XML exists.
        /// </summary>
        private string GetHeadHtml(TraderLogMessages record, bool disablePdf = false)
        {
            bool isAttachment = false;
            string htmlString = "";
            if (record != null)
            {
                // Without stored content the parsed message is cleared, so the template check
                // below fails and only the attachment handling can add output.
                if (record?.Storage?.Exists != true)
                    record.CustomsMessage = null;

                record.EnableMessageDownload = true;
                // IeEadLt messages skip both renderers; only their attachment can produce content.
                if (record.Info.Type != typeof(Fendezo.Muitine.Mdas.Ead.IeEadLt))
                {
                    // The template renderer takes precedence; ThrowsException lets its errors
                    // reach the callers' catch blocks.
                    if (CustomsMessageHtmlViewRenderer.HasMarkupTemplate(record?.CustomsMessage))
                    {
                        htmlFromMdtGenerator = new CustomsMessageHtmlViewRenderer(record.CustomsMessage);
                        htmlFromMdtGenerator.ThrowsException = true;
                        htmlFromMdtGenerator.Run();
                        htmlString = htmlFromMdtGenerator.Result;
                    }
                    else if (record?.Storage?.Exists == true)
                    {
                        // Stored bytes are decoded as UTF-8 before being read as XML.
                        xmlString = Encoding.UTF8.GetString(record.Storage.Bytes);

                        string resultDirectory;
                        string xsltPath;
                        // The stylesheet follows the message's system: TSS uses ncts.xslt and
                        // IMDAS uses imdas.xslt from their own module directories, and any other
                        // system uses mdas.xslt from the EMV module.
                        if (record.Info.System == CustomsSystemName.TSS)
                        {
                            resultDirectory = MuitineApplication.Environment.EmvModule.EmvSystemDirectory;
                            xsltPath = Path.Combine(MuitineApplication.Environment.EmvModule.XsltDirectory, "ncts.xslt");
                        }
                        else if (record.Info.System == CustomsSystemName.IMDAS)
                        {
                            resultDirectory = MuitineApplication.Environment.IMdasModule.IMdasSystemDirectory;
                            xsltPath = Path.Combine(MuitineApplication.Environment.IMdasModule.XsltDirectory, "imdas.xslt");
                        }
                        else
                        {
                            resultDirectory = MuitineApplication.Environment.EmvModule.EmvSystemDirectory;
                            xsltPath = Path.Combine(MuitineApplication.Environment.EmvModule.XsltDirectory, "mdas.xslt");
                        }


                        using (TextReader rr = new StringReader(xmlString))
                        {
                            using (XmlReader mm = XmlReader.Create(rr))
                            {
                                MessageTranformator messageTransformator1 = new MessageTranformator(MuitineApplication.Environment);
                                messageTransformator1.SetTransform(xsltPath, resultDirectory);
                                messageTransformator1.SetSource(mm);
                                messageTransformator1.Run();
                                htmlString = messageTransformator1.Result;
                                
                            }

                        }
                    }
                }
                // An attachment is embedded only if its format maps to a known extension, its
                // content exists and the caller did not pass disablePdf.
                if (isReadableAttachment(record.cattformat) && record.Attachment.Exists && !disablePdf)
                {
                    htmlString = PrepareHTMLsourceForDocument(record, htmlString);
                    isAttachment = true;
                }
                else
                {
                    // Without an embeddable attachment, both placeholder tokens are deleted so
                    // that they do not show as text.
                    htmlString = htmlString.Replace("ATTH", "").Replace("INCLUDEPLACE", "");
                }
            }
            // Button visibility follows the latest call, so a header or save render with
            // disablePdf hides the button again.
            if (openDocumentButton != null)
                openDocumentButton.Visible = isAttachment && !ShowDocumentInHTML;
            return htmlString;
        }

        /// <summary>
        /// Always writes the attachment to a temporary file first, then builds the HTML fragment
        /// that replaces the ATTH and INCLUDEPLACE placeholders in the rendered message.
        /// </summary>
        private string PrepareHTMLsourceForDocument(TraderLogMessages record, string originalHtml)
        {
            string htmlForDocument = "";
            pathToDocumentForShowing = PrepareFileToShow(record);

            // With in-HTML display off, IMDAS gets no fragment and other systems get a prompt to
            // use the button. With it on, the file is shown in a 1000-pixel iframe when Acrobat
            // Reader is installed; otherwise IMDAS gets nothing and other systems get a warning
            // text with a zero-size iframe.
            if (!ShowDocumentInHTML && record.Info.System == CustomsSystemName.IMDAS)
                htmlForDocument = "";
            else if (!ShowDocumentInHTML)
                htmlForDocument = "<br>" + Lang.GetString("PressButtonOnTopToDownload");
            else if (Utilities.IsAcrobatReaderInstalled())
                htmlForDocument = $@"<iframe src='{pathToDocumentForShowing}' style='width: 100%; height: 1000px;' frameborder='0'>
                                                </iframe>";
            else if (record.Info.System == CustomsSystemName.IMDAS)
                htmlForDocument = "";
            else
                htmlForDocument = $@"{Lang.GetString("PDFWarningText")}<iframe src='{pathToDocumentForShowing}' style='width: 0px; height: 0px;' frameborder='0'>
                                                </iframe>";

            // For EKNManifestRequestPack0000 the rendered message is discarded and the attachment
            // fragment alone becomes the base HTML.
            if (record.Info.Message == CustomsMessageNumber.EKNManifestRequestPack0000)
                originalHtml = htmlForDocument;


            htmlForDocument = originalHtml.Replace("ATTH", htmlForDocument).Replace("INCLUDEPLACE", htmlForDocument);
            return htmlForDocument;
        }

        /// <summary>
        /// Defaults to true when the module or the PAR_EMVSHOWDOCUMENTINHTML parameter is
        /// unavailable.
        /// </summary>
        private bool ShowDocumentInHTML {
            get
            {
                return MuitineApplication.Environment?.EmvModule?.PAR_EMVSHOWDOCUMENTINHTML?.Value ?? true;
            }
        
        }

        /// <summary>
        /// Writes the attachment bytes to a randomly named file in the Internet cache folder and
        /// returns its path, with the extension chosen from the content type and the file header.
        /// </summary>
        private string PrepareFileToShow(TraderLogMessages record)
        {
            string fileExtension = GetAcceptableExtensionByContentType(record?.cattformat);

            // An unrecognized or empty format is treated as PDF.
            if (String.IsNullOrWhiteSpace(fileExtension))
                fileExtension = "PDF";

            // PDF files begin with the bytes "%PDF"; content claimed as PDF that lacks them, or is
            // shorter than four bytes, is saved as HTML instead.
            if (fileExtension == "PDF")
            {
                System.Data.Linq.Binary binaryPattern = new System.Data.Linq.Binary(System.Text.Encoding.ASCII.GetBytes("%PDF"));
                System.Data.Linq.Binary bodyBinary = new System.Data.Linq.Binary(record.Attachment.Bytes.Take(4).ToArray());
                
                if (!binaryPattern.Equals(bodyBinary))
                    fileExtension = "HTML";
            }
            
            string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), Path.ChangeExtension(Path.GetRandomFileName(), fileExtension));
            System.IO.File.WriteAllBytes(path, record.Attachment.Bytes);
            
            return path;
        }

        /// <summary>
        /// A format counts as readable exactly when GetAcceptableExtensionByContentType finds an
        /// extension for it.
        /// </summary>
        private bool isReadableAttachment(string contentType)
        {
            string fileExtension = GetAcceptableExtensionByContentType(contentType);
            return fileExtension != null;
        }


        /// <summary>
        /// Matches the end of the trimmed, upper-cased content type against the list in order; for
        /// example "text/html" becomes "TEXT/HTML" and yields "HTML". Null or unmatched types yield
        /// null.
        /// </summary>
        private string GetAcceptableExtensionByContentType(string contentType)
        {
            contentType = contentType?.Trim()?.ToUpper() ?? "";

            string[] acceptableFormats = new [] { "PDF", "JPG", "PNG", "GIF", "BMP", "HTML" };
            string result = acceptableFormats.FirstOrDefault(item => contentType.EndsWith(item));

            return result;
        }

        /// <summary>
        /// Returns the live list rather than a copy.
        /// </summary>
        public List<String> GetTemporaryFiles()
        {
            return temporaryFiles;
        }
    }
}
