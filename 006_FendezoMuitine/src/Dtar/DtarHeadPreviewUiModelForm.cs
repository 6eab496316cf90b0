/*
 * Shows one DtarHead as a preview form: a ribbon toolbar, and below it a split container with a
 * header editor on top and a detail list underneath. Edit, save and cancel go through
 * PerformOperation. It switches the header model between edit and view mode, copies that mode into
 * IsViewMode, and then brings the toolbar and the detail list into line with it. The three BD
 * actions all go through RunBdDocumentCreator. It runs a DtarBdDocumentCreator in a data task form
 * and, only on completion, reloads the head and refreshes the header, toolbar and details. The
 * headerModel, detailDescriptor, splitControl and button fields are assigned while
 * GetCustomContainer builds the layout, so every later refresh depends on that having run first.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Documents;
using Fendezo.Framework.Resources;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Dtar
{
    public class DtarHeadPreviewUiModelForm : MuitineDocumentUiModelForm
    {
        /// <summary>
        /// Created in GetDetailControl from the current dtarHead; UpdateDetails pushes IsViewMode
        /// into it, and the BD actions read its selected rows.
        /// </summary>
        private DtarDetailListForPreviewUiModelDescriptor detailDescriptor;
        private IUiSplitContainer splitControl;
        /// <summary>
        /// Owns the real edit/view state of the header; IsViewMode is copied from it after each
        /// operation, and its RecomendedHeight, when positive, sets the splitter position.
        /// </summary>
        private DtarHeadViewerEditorUiModelUserControl headerModel;
        /// <summary>
        /// The ribbon buttons are created in GetToolbarControl, and UpdateToolbar recomputes which
        /// of them are visible.
        /// </summary>
        private IUiRibbonButton editButton;
        private IUiRibbonButton saveButton;
        private IUiRibbonButton cancelButton;
        private IUiRibbonButton arrivalButton;
        private IUiRibbonButton bdButton;
        private IUiRibbonButton allBdButton;
        private IUiRibbonButton currentBdButton;
        private IUiRibbonButton newByOldBdButton;

        /// <summary>
        /// Starts true, so the form opens read-only; only PerformOperation changes it, by copying
        /// the header model's mode.
        /// </summary>
        public bool IsViewMode { get; private set; } = true;

        public DtarHeadPreviewUiModelForm(DtarHeadUiDispatcherItem dispatcherItem) : base(dispatcherItem)
        {
            UiFormStyle = UiFormStyle.DisplayLabel_ToolbarRibbon;
        }

        public override bool IsControlsContainerMaximized => true;
        public override string Title => Lang.GetString("Siunta");

        /// <summary>
        /// Returns no descriptor; the visible layout is assembled in GetCustomContainer instead.
        /// </summary>
        protected override IUiModelDescriptor GetDescriptor(IUiModelController controller) => null;

        protected override IUiContainer GetCustomContainer(IUiModelController controller)
        {
            IUiContainer container = Factory.UserInterface.Containers.Panel;
            container.UiDockStyle = UiDockStyle.Fill;
            container.AutoSize = false;
            container.MustCreateDockedControls = false;
            container.AddControl(GetSplitControl());
            container.AddControl(GetToolbarControl());
            // Keeps the controller out of edit mode, in step with IsViewMode starting as true.
            controller.IsEditMode = false;
            return container;
        }

        private IUiSplitContainer GetSplitControl()
        {
            splitControl = Factory.UserInterface.Containers.SplitControl;
            splitControl.Initialize();
            splitControl.IsHorizontalOrientation = true;
            splitControl.IsFirstPanelFixed = true;
            splitControl.UiPanel1 = GetHeaderControl();
            splitControl.UiPanel1.UiDockStyle = UiDockStyle.Fill;
            splitControl.UiPanel1AutoScroll = false;
            // The header panel can shrink to 100 but no smaller.
            splitControl.Panel1MinSize = 100;
            splitControl.Panel1Collapsed = false;
            splitControl.UiPanel2 = GetDetailControl();
            splitControl.UiPanel2.UiDockStyle = UiDockStyle.Fill;
            splitControl.Panel2Collapsed = false;
            splitControl.UiPanel1AutoScroll = false;
            splitControl.UiPanel2AutoScroll = false;
            splitControl.UiDockStyle = UiDockStyle.Fill;
            // 200 is only the starting height; AfterReloadControls and PerformOperation replace it
            // with the header's RecomendedHeight whenever that is above zero.
            splitControl.TrySetSplitterDistance(200);
            splitControl.IsSplitterFixed = false;
            return splitControl;
        }
        private IUiControl GetHeaderControl()
        {
            // The controller is cast to DtarHeadUiModelController, the type GetController creates,
            // and the header editor receives this form as well.
            headerModel = new DtarHeadViewerEditorUiModelUserControl(Controller as DtarHeadUiModelController, this);
            headerModel.Initialize(Factory);
            return headerModel.GetControl();
        }

        /// <summary>
        /// Does nothing until the form has loaded, because headerModel is only assigned while the
        /// layout is being built.
        /// </summary>
        public override async Task Reload()
        {
            if (IsFormLoaded)
            {
                await UpdateHeader();
                Controller.UpdateScreenElements();
            }
        }

        private async Task UpdateHeader()
        {
            await headerModel.UpdateControls();
        }

        private IUiControl GetDetailControl()
        {
            // The detail list is bound to the head taken from the dispatcher item at the moment
            // the layout is built.
            detailDescriptor = new DtarDetailListForPreviewUiModelDescriptor(dtarHead, this);
            detailDescriptor.Initialize(Factory);
            IUiControl control = detailDescriptor.GetControl();
            return control;
        }
        /// <summary>
        /// This form shows no read-only indicator.
        /// </summary>
        public override IUiControl GetReadOnlyIndicator(MuitineDocumentHead dataSource, bool isCustomContainer = false)
        {
            return null;
        }
        protected IUiRibbonPanel MainPanel { get; private set; }
        /// <summary>
        /// Read fresh from the dispatcher item on every access; yields null when the data source is
        /// not a DtarHead.
        /// </summary>
        private DtarHead dtarHead => DispacherItem.DataSource as DtarHead;
        /// <summary>
        /// Handles a change only when both the entity type and the Id match the displayed head; for
        /// example, an event of the same type but a different Id returns without reloading. The
        /// header refresh is posted to the UI context instead of running in the caller's flow.
        /// </summary>
        private void OnDataChange(DataChangeEventArgs data)
        {
            if (data?.Type != dtarHead?.GetType())
                return;
            if (dtarHead.Id.CompareTo(data.Identity) != 0)
                return;
            dtarHead.Reload();
            UiSystem.Context.Post(async (state) =>
            {
                await UpdateHeader();
                Controller.UpdateScreenElements();
            }, null);
        }

        /// <summary>
        /// Marks the accept action as successful without doing any further work.
        /// </summary>
        protected override async Task AcceptAction()
        {
            await Task.CompletedTask;
            IsAcceptActionSuccess = true;
        }


        /// <summary>
        /// Builds the ribbon header and its buttons. If anything throws, the error box is shown and
        /// whatever retVal holds at that point is returned.
        /// </summary>
        private IUiControl GetToolbarControl()
        {
            IUiControl retVal = null;
            try
            {
                retVal = Factory.UserInterface.Toolbars.Ribbon;
                retVal.TabIndex = 0;
                FormHeaderUserControl ribbonHeader = new FormHeaderUserControl();
                ribbonHeader.Initialize(Factory);
                ribbonHeader.Ribbon.CaptionBarVisible = false;
                // retVal is replaced by the header control, so the plain ribbon fetched above is
                // not what gets returned.
                retVal = ribbonHeader.GetControl();
                retVal.UiDockStyle = UiDockStyle.Top;

                IUiRibbonTab tabPage = ribbonHeader.MainTab;
                MainPanel = Factory.UserInterface.Toolbars.RibbonPanel;
                tabPage.UiPanels.Add(MainPanel);
                // Each GetEditButton call binds its click handler; the handlers are defined
                // further down in this class.
                editButton = ribbonHeader.GetEditButton(BitmapResources.EditDocument, PerformEditMode, Lang.GetString("Redaguoti"), Lang.GetString("RedaguotiPranesima"));
                saveButton = ribbonHeader.GetEditButton(BitmapResources.SaveButton, PerformSave, Lang.GetString("ISSAUGOTI"), Lang.GetString("ISSAUGOTI"));
                cancelButton = ribbonHeader.GetEditButton(BitmapResources.CancelButton, PerformCancel, Lang.GetString("NUTRAUKTI"), Lang.GetString("NUTRAUKTI"));
                arrivalButton = ribbonHeader.GetEditButton(Resources.BitmapResources.invoice, RegisterArrival, Lang.GetString("Atvykimas"), Lang.GetString("Atvykimas"));
                // BD is a drop-down holding three items: create all, create for the current row,
                // and replace old by new.
                bdButton = ribbonHeader.GetDropDownButton(Resources.BitmapResources.invoice, "BD", Lang.GetString("SukurtiBd"));
                allBdButton = ribbonHeader.GetDropDownItemButton(BitmapResources.empty, CreateBd, Lang.GetString("DtarSukurtiVisusBd"), Lang.GetString("DtarSukurtiVisusBd"));
                bdButton.UiDropDownItems.Add(allBdButton);
                currentBdButton= ribbonHeader.GetDropDownItemButton(BitmapResources.empty, CreateCurrentBd, Lang.GetString("DtarSukurtiBdPagalEinamaji"), Lang.GetString("DtarSukurtiBdPagalEinamaji"));
                bdButton.UiDropDownItems.Add(currentBdButton);
                newByOldBdButton = ribbonHeader.GetDropDownItemButton(BitmapResources.empty, CreateCurrentNewByOldBd, Lang.GetString("DtarPakeistiBdNauju"), Lang.GetString("DtarPakeistiBdNauju"));
                bdButton.UiDropDownItems.Add(newByOldBdButton);
                MainPanel.UiItems.Add(editButton);
                MainPanel.UiItems.Add(saveButton);
                MainPanel.UiItems.Add(cancelButton);
                MainPanel.UiItems.Add(arrivalButton);
                MainPanel.UiItems.Add(bdButton);
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
            return retVal;
        }
        /// <summary>
        /// Runs the head's after-save step with this form's dispatcher item; the detail list calls
        /// it through OnRowsDeleted.
        /// </summary>
        internal async Task UpdateDependentDocuments()
        {            
            await (DispacherItem?.DataSource as DtarHead).DtarHeadAfterSave(DispacherItem);
        }
        internal async void OnRowsDeleted()
        {
            await UpdateDependentDocuments();
        }
        /// <summary>
        /// Runs the detail's own after-save step for the row whose editing has just ended.
        /// </summary>
        internal async void OnRowEditEnd(OrmEntityRowCore currentEditRow)
        {
            await(currentEditRow as DtarDetail)?.DtarDetailAfterSave(DispacherItem);
        }
        private async void PerformEditMode(object sender, EventArgs e)
        {
            await PerformOperation(() => headerModel.PerformEditMode());
        }

        /// <summary>
        /// Differs from PerformCancel only in the first argument, false here and true there.
        /// </summary>
        private async void PerformSave(object sender, EventArgs e)
        {
            await PerformOperation(() => headerModel.PerformViewMode(false, false));
        }
        private async void PerformCancel(object sender, EventArgs e)
        {
            await PerformOperation(() => headerModel.PerformViewMode(true, false));
        }
        /// <summary>
        /// Wraps every mode switch. After a successful operation it copies the header's mode and
        /// resizes the splitter. The finally block refreshes the toolbar and details even when the
        /// operation throws, in which case IsViewMode keeps its previous value.
        /// </summary>
        private async Task PerformOperation(Func<Task> operation)
        {
            try
            {
                await operation.Invoke();
                IsViewMode = headerModel.IsViewMode;
                if (headerModel.RecomendedHeight > 0)
                    splitControl.TrySetSplitterDistance(headerModel.RecomendedHeight);
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
            finally
            {
                await UpdateToolbar();
                await UpdateDetails();
            }
        }
        private async Task UpdateDetails() => await detailDescriptor.SetViewMode(IsViewMode);
        /// <summary>
        /// Example: in view mode, with the head registered, all BDs created but not all completed:
        /// edit is visible, arrival is hidden, the BD drop-down is visible (true &amp;&amp; true
        /// &amp;&amp; !false), create-all and create-current are hidden, and new-by-old is visible.
        /// </summary>
        private async Task UpdateToolbar()
        {
            editButton.Visible = IsViewMode;
            // The ?? true hides the arrival button when there is no head; arrival is offered only
            // for an unregistered head.
            arrivalButton.Visible = IsViewMode && !(dtarHead?.IsRegistered ?? true);
            saveButton.Visible = !IsViewMode;
            cancelButton.Visible = !IsViewMode;
            bool areAllBdCreated = await dtarHead?.AllBdCreated(DispacherItem);
            bool areAllBdCompleted = await dtarHead?.AllBdCompleted(DispacherItem);
            bdButton.Visible = IsViewMode && (dtarHead?.IsRegistered ?? false) && !areAllBdCompleted;
            allBdButton.Visible = !areAllBdCreated;
            currentBdButton.Visible = !areAllBdCreated;
            newByOldBdButton.Visible = !areAllBdCompleted;
        }
        private async void RegisterArrival(object sender, EventArgs e)
        {
            try
            {
                // The refresh chain below runs only when the module factory reports success for
                // the head's ReferenceUCR.
                if (await (MuitineApplication.Environment.DtarModule.Factory as DtarModuleFactory)?.RegisterArrival(dtarHead.ReferenceUCR))
                {
                    await Task.CompletedTask;
                    dtarHead.Reload();
                    await UpdateHeader();
                    await UpdateToolbar();
                    detailDescriptor.PerformRefreshData();
                }
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }
        private async void CreateBd(object sender, EventArgs e)
        {
            // FullDocument mode, with no declaration list set.
            await RunBdDocumentCreator((creator) => creator.Mode = DtarBdDocumentCreatorMode.FullDocument);
        }
        /// <summary>
        /// The additional documents are collected before creation and passed to
        /// OpenAdditionalDocuments afterward. The creator works on a clean copy loaded from the
        /// database, not on the instance shown on screen, and the caller's configure delegate sets
        /// the mode and inputs.
        /// </summary>
        private async Task RunBdDocumentCreator(Action<DtarBdDocumentCreator> configure)
        {
            IEnumerable<MuitineDocumentEditArgs> existingDocuments = dtarHead?.GetAdditionalDocuments(dtarHead.GetMuitineDocumentEditArgs());
            DtarHead source = dtarHead.LoadFromDatabaseClean(DocumentEngineMode.clean) as DtarHead;
            DtarBdDocumentCreator creator = new DtarBdDocumentCreator(MuitineApplication.Environment, null) { Source = source };
            configure.Invoke(creator);
            DataTaskEventArgs taskArgs = new DataTaskEventArgs(Lang.GetString("AtvykimoRegistravimas"), creator, true);
            UiSystem.RunDataTaskForm(taskArgs, true);
            // When the task does not complete, nothing is reloaded and the screen keeps its old
            // state.
            if(creator.IsCompleted)
            {
                dtarHead.Reload();
                dtarHead.ReloadReferences();
                await UpdateHeader();
                await UpdateToolbar();
                detailDescriptor.PerformRefreshData();
                await OpenAdditionalDocuments(existingDocuments, MuitineDocumentType.DTAR);                
                // The toolbar is refreshed a second time, after the additional documents have been
                // opened.
                await UpdateToolbar();
            }
        }

        /// <summary>
        /// Uses only the first selected row. No selection, or a row without a declaration, does
        /// nothing. Example: a row whose declaration has SequenceNumber 3 runs OneDocument mode
        /// with DeclarationsList [3].
        /// </summary>
        private async void CreateCurrentBd(object sender, EventArgs e)
        {
            List<int> activeDeclaration = null;
            DataRow activeRow = detailDescriptor?.GetSelectedRows()?.FirstOrDefault();
            if (activeRow is null)
                return;
            DtarDeclaration declarationRecord = (detailDescriptor.GetOrmEntityRow(activeRow) as DtarDetail)?.Declaration;
            if (declarationRecord is not null)
            {
                activeDeclaration = new List<int>() { declarationRecord.SequenceNumber };
                await RunBdDocumentCreator((creator) => {
                    creator.Mode = DtarBdDocumentCreatorMode.OneDocument;
                    creator.DeclarationsList = activeDeclaration;
                    });
            }           
        }
        private async void CreateCurrentNewByOldBd(object sender, EventArgs e)
        {
            List<int> activeDeclaration = null;
            DataRow activeRow = detailDescriptor?.GetSelectedRows()?.FirstOrDefault();
            if (activeRow is null)
                return;
            DtarDeclaration declarationRecord = (detailDescriptor.GetOrmEntityRow(activeRow) as DtarDetail)?.Declaration;
            if (declarationRecord is not null)
            {
                activeDeclaration = new List<int>() { declarationRecord.SequenceNumber };
                // Keeps only the attached BD documents whose header D07 value equals the
                // declaration's D07; those become the creator's Bd input for NewByOldDocument
                // mode.
                IEnumerable<BDDocument> bdList = (await dtarHead?.GetAttachedBdDocuments(DispacherItem)).Where(item => item.Header.D07.D07.Value == declarationRecord.D07);
                await RunBdDocumentCreator((creator) => {
                    creator.Mode = DtarBdDocumentCreatorMode.NewByOldDocument;
                    creator.Bd = bdList;
                });
            }
        }
        /// <summary>
        /// Loads a separate clean copy of the head by Id and edits it in an 800x200 dialog; only on
        /// OK is the on-screen head reloaded and the header refreshed. It returns early when no
        /// record is found.
        /// </summary>
        private async void EditHeader(object sender, EventArgs e)
        {
            DtarHead head = new OrmEntityRow().GetRecordByIdentity<DtarHead>(MuitineApplication.Environment, dtarHead.Id, DocumentEngineMode.clean);
            if (head is null)
                return;
            head.mode = DocumentEngineMode.clean;
            DtarHeadEditUiModelForm form = new DtarHeadEditUiModelForm(new Rectangle());
            form.Initialize(Factory, head);
            IUiForm selectionForm = form.GetControl() as IUiForm;
            selectionForm.AutoCenter = false;
            selectionForm.Size = new Size(800, 200);
            if (selectionForm.UiShowDialog() == DialogResultType.OK)
            {
                dtarHead.Reload();
                await UpdateHeader();
            }
        }
        /// <summary>
        /// State changes refresh the controls dispatcher without a full update (false), and
        /// tab-stop requests are forwarded with the sending document item. The data source is
        /// marked as preview and validation mode is switched off.
        /// </summary>
        protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
        {
            DtarHeadUiModelController controller = new DtarHeadUiModelController(factory, document);
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);
            controller.TabStopRefresh += (sender, e) => ControlsDispatcher.UpdateTabStops(sender as IDocumentItem, e);
            ((MuitineDocumentHead)controller.DataSource).IsPreviewMode = true;
            document.IsValidationMode = false;
            return controller;
        }
        protected override async void AfterReloadControls()
        {
            // Lays out the controls, then sizes the splitter from RecomendedHeight, falling back
            // to 200.
            base.AfterReloadControls();
            try
            {
                ControlsDispatcher.Update(true);
                Controller.UpdateScreenElements();
                if (headerModel.RecomendedHeight > 0)
                    splitControl.TrySetSplitterDistance(headerModel.RecomendedHeight);
                else
                    splitControl.TrySetSplitterDistance(200);
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
            finally
            {
                // A newly created document opens straight into edit mode through PerformOperation;
                // any other document gets a plain refresh of header, toolbar and details in view
                // mode.
                if (dtarHead.IsNewDocumentCreated)
                    await PerformOperation(() => headerModel.PerformEditMode());
                else
                {
                    await UpdateHeader();
                    await UpdateToolbar();
                    await UpdateDetails();
                }
            }
        }

        public override void AttachFormEvents(MuitineDocumentHead sender)
        {
            // The handler is attached before the base events, and each validation result is
            // handled through UiSystem.StartNew.
            sender.LogicValidateFinished += (item) => UiSystem.StartNew(() => OnLogicValidateFinished(item));
            base.AttachFormEvents(sender);
        }

        public override void OnFormShown()
        {
            base.OnFormShown();
            // Replays a stored validation result only when the status is ValidationSuccess and
            // ValidateInfo is present; the head is first filled from it, then passed to
            // OnLogicValidateFinished through UiSystem.StartNew.
            if (dtarHead?.Status == DtarStatus.ValidationSuccess && dtarHead?.ValidateInfo is not null)
            {
                UiSystem.StartNew(() =>
                {
                    dtarHead.FillFromLogicValidate();
                    OnLogicValidateFinished(dtarHead);
                });
            }
        }
    }
}
