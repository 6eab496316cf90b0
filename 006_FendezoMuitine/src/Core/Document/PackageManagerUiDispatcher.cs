/*
 * Shows the documents of one customs package as a strip of tab controls and keeps that strip in
 * step with a PackageManager. SynchronizeWithUi adds an item, chosen by document type in
 * DispatcherItemFactory, for each manager document not yet shown, and removes and disposes items
 * whose document the manager no longer holds. It then resets the title document, lays out the
 * visible window of tabs and raises UiHasBeenSynchronized. On opening, PrepareManagerAsync fills
 * the manager's list, syncs, and activates the document matching the opening arguments;
 * PrepareData then loads every item in two concurrent phases. Scrolling state is
 * firstDocumentIndex, read together with MaxDocumentsForPreview, which is measured against the
 * main form's width.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.AirWay;
using Fendezo.Muitine.Customs.ATR;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Cmr;
using Fendezo.Muitine.Customs.Eur1;
using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Muitine.Customs.Tir;
using Fendezo.Muitine.Dtar;
using Fendezo.Muitine.IMdas;
using Fendezo.Muitine.TraderRegister;
using Fendezo.Muitine.TraderRegister.IE07;
using Fendezo.Muitine.Warehouse;
using Fendezo.Muitine.Customs.APS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// A panel-based control whose first child is an inner container; every tab control is added to
    /// that inner container.
    /// </summary>
    public class PackageManagerUiDispatcher : UiModelUserControl
    {
        /// <summary>
        /// Decides which documents exist; the items in documents mirror manager.Documents and are
        /// matched to them by reference.
        /// </summary>
        private PackageManager manager;

        /// <summary>
        /// List order decides tab order and the indexes used for scrolling. Dispose sets it to
        /// null, after which SynchronizeWithUi returns early.
        /// </summary>
        private List<PackageManagerUiDispacherItem> documents;

        /// <summary>
        /// Gives the fallback caption and marks which document becomes active and title in
        /// PrepareManagerAsync.
        /// </summary>
        private readonly MuitineDocumentEditArgs editArgs;

        private MuitineDocumentCollectionUiModelForm mainForm;

        public MuitineDocumentCollectionUiModelForm MainForm
        {
            get
            {
                return mainForm;
            }
        }

        public List<PackageManagerUiDispacherItem> Documents
        {
            get
            {
                return documents;
            }
        }

        public bool HasOpenedForms
        {
            get
            {
                // True when any button of any item holds a form whose UiForm exists;
                // CheckFormClose uses it so that it does not close the main form while a document
                // form is open.
                bool result = (from item in documents
                    from button in item.Buttons
                    select button).Any((PackegeManagerDispatcherItemButton item) => item.Form != null && item.Form.UiForm != null);
                return result;
            }
        }

        public PackageManagerUiDispacherItem GetActiveDocument()
        {
            // Prefers the first item with an active button, then the first item at all; yields
            // null when the list is empty or null.
            return documents?.FirstOrDefault((PackageManagerUiDispacherItem item) => item.Buttons.Any((PackegeManagerDispatcherItemButton button) => button.IsActive)) ?? documents?.FirstOrDefault();
        }

        public string Caption
        {
            get
            {
                PackageManagerUiDispacherItem activeDocument = GetActiveDocument();
                string text = activeDocument?.Caption;
                if (text == null)
                {
                    // With no active document, or one without a caption, this falls back to the
                    // opening document kind's title, or to an empty string.
                    text = editArgs?.DocumentKind.GetTitle() ?? "";
                }
                // The loading suffix is added whenever the active document's data source is
                // missing or not loaded yet, so a fresh dispatcher with loading id 3 shows "Title
                // (<Loading text>...3)".
                if (!(activeDocument?.DataSource?.IsLoaded ?? false))
                {
                    text = string.Format("{0} ({1}...{2})", text, Lang.GetString("Loading"), LoadingId);
                }
                return text;
            }
        }

        public bool IsPackageMode
        {
            get
            {
                return MuitineApplication.Environment.CoreModule.IsPackageMode;
            }
        }

        internal int LoadingId
        {
            get
            {
                // Zero means unassigned, so the number is drawn from the shared counter on first
                // read and then kept for this dispatcher's lifetime.
                if (loadingId == 0)
                {
                    loadingId = IncrementLoadingCounter();
                }
                return loadingId;
            }
        }

        public UiModelForm ActiveForm
        {
            get
            {
                // Picks the first item that reports an active form, so with several only the
                // earliest in tab order counts.
                PackageManagerUiDispacherItem packageManagerUiDispacherItem = documents.FirstOrDefault((PackageManagerUiDispacherItem item) => item.ActiveForm != null);
                if (packageManagerUiDispacherItem == null)
                {
                    return null;
                }
                return packageManagerUiDispacherItem.ActiveForm;
            }
        }

        public bool IsInteractiveMode
        {
            get
            {
                return isInteractiveMode;
            }
            set
            {
                isInteractiveMode = value;
            }
        }

        public bool HasAdditionalDocuments
        {
            get
            {
                // Reads as false when there is no manager.
                bool? flag = manager?.HasAdditionalDocuments;
                if (flag.HasValue)
                {
                    return flag.GetValueOrDefault();
                }
                return false;
            }
        }

        /// <summary>
        /// Index in documents of the leftmost visible tab; NavigateLeft, NavigateRight and
        /// EnsureActiveDocumentIsVisible move it, and SetSize reads it.
        /// </summary>
        private int firstDocumentIndex = 0;

        private int loadingId = 0;

        private bool isInteractiveMode = true;

        // What happens when the control is created.
        protected override void ConfigureControl()
        {
            // AutoSize lets the outer panel follow the inner container that SetSize resizes.
            // SynchronizeWithUi returns early while the manager is not prepared, so here it may
            // add nothing.
            IUiContainer uiContainer = (IUiContainer)base.Control;
            uiContainer.AutoSize = true;
            SynchronizeWithUi();
            Refresh();
        }

        protected override IUiControl CreateControl()
        {
            return base.Factory.UserInterface.Containers.Panel;
        }

        internal void AdjustFormLocation()
        {
            try
            {
                // Layout is suspended while every item moves its forms; the finally resumes it
                // even if an item throws, and passing false does not force an immediate layout
                // pass.
                MainForm?.SuspendLayout();
                foreach (PackageManagerUiDispacherItem document in documents)
                {
                    document.AdjustFormLocation();
                }
            }
            finally
            {
                MainForm?.ResumeLayout(false);
            }
        }

        public PackageManagerUiDispatcher(MuitineDocumentEditArgs editArgs, MuitineDocumentCollectionUiModelForm form)
        {
            // SynchronizeWithUi does nothing while manager.IsPrepared is false.
            manager = new PackageManager(editArgs, true);
            documents = new List<PackageManagerUiDispacherItem>();
            this.editArgs = editArgs;
            mainForm = form;
        }

        public void SynchronizeWithUi()
        {
            if (!manager.IsPrepared)
            {
                return;
            }
            if (documents == null)
            {
                return;
            }
            IUiContainer uiContainer = base.Control as IUiContainer;
            // Reuses the existing inner container if there is one; otherwise a new panel is taken,
            // then attached further down only if it is not already a child. In package mode it is
            // shifted 17 pixels to the right.
            IUiContainer iUiContainer = ((uiContainer?.UiControls?.FirstOrDefault()) as IUiContainer) ?? base.Factory.UserInterface.Containers.Panel;
            iUiContainer.Location = new Point(IsPackageMode ? 17 : 0, 0);
            // Manager documents that no item has yet, compared by reference.
            IEnumerable<dok_pak> enumerable = from item in manager.Documents
                                              where !documents.Any((PackageManagerUiDispacherItem document) => document.ManagerItem == item)
                                              select item;
            foreach (dok_pak item2 in enumerable)
            {
                // Each new item is initialized before its control is requested, and its forms are
                // defined before the control joins the container and the list.
                PackageManagerUiDispacherItem packageManagerUiDispacherItem = DispatcherItemFactory(item2, this);
                packageManagerUiDispacherItem.Initialize(base.Factory);
                IUiControl control = packageManagerUiDispacherItem.GetControl();
                control.UiAnchorStyle = UiAnchorStyle.Top | UiAnchorStyle.Left;
                packageManagerUiDispacherItem.DefineDocumentForms();
                iUiContainer.AddControl(control);
                documents.Add(packageManagerUiDispacherItem);
            }
            // The ToList snapshot is needed because documents is changed inside the loop. If there
            // is no manager, every item counts as gone and is removed.
            foreach (PackageManagerUiDispacherItem item3 in documents?.Where((PackageManagerUiDispacherItem document) => !(manager?.Documents.Any((dok_pak managerItem) => document?.ManagerItem == managerItem) ?? false)).ToList() ?? new List<PackageManagerUiDispacherItem>())
            {
                iUiContainer.RemoveControl(item3.Control);
                documents.Remove(item3);
                item3.Dispose();
            }
            if (!uiContainer.UiControls.Contains(iUiContainer))
            {
                uiContainer.AddControl(iUiContainer);
            }
            // After every sync the title mark goes back to the first document; PrepareManagerAsync
            // re-marks its own choice afterwards.
            SetTitleDocument();
            SetSize();
            OnUiSynchronizeFinished();
        }

        public event EventHandler UiHasBeenSynchronized;

        private void OnUiSynchronizeFinished()
        {
            // The event is raised with null event arguments.
            if (this.UiHasBeenSynchronized != null)
            {
                this.UiHasBeenSynchronized(this, null);
            }
        }

        private void SetTitleDocument(PackageManagerUiDispacherItem titleDocument = null)
        {
            // Leaves exactly one item marked as title: the given one, or the first when none is
            // given and the list is not empty.
            documents?.ForEach(delegate (PackageManagerUiDispacherItem item) { item.IsTitleDocument = false; });
            if (titleDocument != null) titleDocument.IsTitleDocument = true;
            else
            {
                if (documents?.Count > 0)
                  documents[0].IsTitleDocument = true;
            }
        }

        public void NavigateLeft()
        {
            // Steps one tab left and never goes below zero.
            firstDocumentIndex = ((firstDocumentIndex > 0) ? (firstDocumentIndex - 1) : 0);
            SynchronizeWithUi();
        }

        public void NavigateRight()
        {
            // The highest start index that still fills the window; with 5 documents of which 3
            // fit, num is 2, so the index stops at 2. Since MaxDocumentsForPreview never exceeds
            // the count, num is never negative.
            int num = documents.Count - MaxDocumentsForPreview;
            firstDocumentIndex = ((firstDocumentIndex < num) ? (firstDocumentIndex + 1) : num);
            SynchronizeWithUi();
        }

        /// <summary>
        /// Counts how many tabs, measured from the first document rather than from
        /// firstDocumentIndex, fit in the form width minus 100. For a 400 pixel form and tabs 120
        /// wide: 120 and 240 fit, 360 exceeds 300, giving 2.
        /// </summary>
        private int MaxDocumentsForPreview
        {
            get
            {
                var usedWidthOfForm = 0;
                var maxDocumentsForPreview = 0;
                foreach (var document in documents)
                {
                    if (usedWidthOfForm + document.Control.Width > MainForm.Control.Size.Width - 100)
                    {
                        break;
                    }
                    usedWidthOfForm += document.Control.Width;
                    maxDocumentsForPreview++;
                }

                return maxDocumentsForPreview;
            }
        }

        public bool DocumentsPanelMustBeNavigatable
        {
            get
            {
                // Scrolling is needed only when not every tab fits.
                return this.MaxDocumentsForPreview < (documents?.Count ?? 0);
            }
        }

        public bool MustShowLeftNavigationArrow
        {
            get
            {
                // Left arrow only once scrolled and only when scrolling applies at all.
                return (firstDocumentIndex > 0) && this.DocumentsPanelMustBeNavigatable;
            }
        }

        public bool MustShowRightNavigationArrow
        {
            get
            {
                // Right arrow while tabs remain beyond the visible window.
                return (firstDocumentIndex + MaxDocumentsForPreview) < documents.Count && this.DocumentsPanelMustBeNavigatable;
            }
        }

        internal void SetSize()
        {
            var last = 0;
            foreach (var document in documents)
            {
                var documentIndex = documents.IndexOf(document);
                // Tabs in the window [firstDocumentIndex, firstDocumentIndex +
                // MaxDocumentsForPreview) are sized and placed side by side with a 1 pixel gap;
                // the others are parked at x = -1000 outside the strip.
                if (documentIndex < MaxDocumentsForPreview + firstDocumentIndex && documentIndex >= firstDocumentIndex)
                {
                    document.SetSize();
                    document.Control.Location = new Point(last, 0);
                    last += document.Control.Width + 1;
                }
                else
                {
                    document.Control.Location = new Point(-1000, 0);
                }
            }
            int bottom = 0;
            if (documents.Count > 0)
            {
                // Height takes in every tab, including those moved out of view.
                bottom = documents.Max(item => item.Control.Bottom);
            }
            // Width is the laid out width of the visible tabs; with two tabs of 80 pixels that fit,
            // last is 162.
            this.Control.Size = new Size(last, bottom);
            // The tabs lie in the inner panel, which the (auto-sized) strip follows.
            if ((this.Control as IUiContainer)?.UiControls?.FirstOrDefault() is IUiContainer inner)
                inner.Size = new Size(last, bottom);
        }

        internal void EnsureActiveDocumentIsVisible()
        {
            // Only in package mode. Example: first index 0, 3 tabs fit, active tab at index 4; 4 >
            // 2, so the first index becomes 4 - 3 + 1 = 2 and tabs 2 to 4 show.
            if (!this.IsPackageMode) return;
            var currentIndex = documents.IndexOf(GetActiveDocument());
            if (currentIndex < firstDocumentIndex)
            {
                firstDocumentIndex = currentIndex;
                SynchronizeWithUi();
            }
            if (currentIndex > firstDocumentIndex + MaxDocumentsForPreview - 1)
            {
                firstDocumentIndex = currentIndex - MaxDocumentsForPreview + 1;
                SynchronizeWithUi();
            }
            
        }

        internal void ResetActive()
        {
            // Clears the active state of every button of every item.
            this.documents.ForEach(item => item.Buttons.ForEach(button => button.ResetActive()));
        }

        internal void FocusError(BdErrorItem error)
        {
            // Each item gets the error and decides for itself whether it concerns its own
            // document.
            foreach (PackageManagerUiDispacherItem item in documents)
            {
                item.FocusError(error);
            }
        }

        private PackageManagerUiDispacherItem DispatcherItemFactory(dok_pak managerItem, PackageManagerUiDispatcher packageManagerUiDispatcher)
        {
            PackageManagerUiDispacherItem result = null;
            // Each matching check overwrites result, and a type matching none returns null.
            // Package, Invoice, Attachment and ImportedVatDeclaration share one item class, as do
            // ExportDeclaration and ExportedVat.
            if (managerItem.Type == MuitineDocumentType.Package)
            {
                result = new BdPackageManagerUiDispatcherItem(managerItem, this);
            }
            if (managerItem.Type == MuitineDocumentType.Invoice)
            {
                result = new BdPackageManagerUiDispatcherItem(managerItem, this);
            }
            if (managerItem.Type == MuitineDocumentType.Attachment)
            {
                result = new BdPackageManagerUiDispatcherItem(managerItem, this);
            }
            if (managerItem.Type == MuitineDocumentType.ImportedVatDeclaration)
            {
                result = new BdPackageManagerUiDispatcherItem(managerItem, this);
            }
            if (managerItem.Type == MuitineDocumentType.Cmr)
            {
                result = new CmrPackageManagerUiDispatcherItem(managerItem, this);
            }
            if (managerItem.Type == MuitineDocumentType.Tir)
            {
                result = new TirPackageManagerUiDispatcherItem(managerItem, this);
            }
            if (managerItem.Type == MuitineDocumentType.Smgs)
            {
                result = new SmgsPackageManagerUiDispatcherItem(managerItem, this);
            }
            if (managerItem.Type == MuitineDocumentType.Air)
            {
                result = new AirPackageManagerUiDispatcherItem(managerItem, this);
            }
            if (managerItem.Type == MuitineDocumentType.Eur1Declaration)
            {
                result = new Eur1PackageManagerUiDispatcherItem(managerItem, this);
            }
            if (managerItem.Type == MuitineDocumentType.ExportDeclaration)
            {
                result = new HxPackageManagerUiDispatcherItem(managerItem, this);
            }
            if (managerItem.Type == MuitineDocumentType.ExportedVat)
            {
                result = new HxPackageManagerUiDispatcherItem(managerItem, this);
            }
            if (managerItem.Type == MuitineDocumentType.MsStorageHead)
            {
                result = new MsStorageHeadUiDispatcherItem(managerItem, this);
            }
            if (managerItem.Type == MuitineDocumentType.MsReleaseHead)
            {
                result = new MsReleaseHeadUiDispatcherItem(managerItem, this);
            }
            if (managerItem.Type == MuitineDocumentType.DtarHead)
            {
                result = new DtarHeadUiDispatcherItem(managerItem, this);
            }
            if (managerItem.Type == MuitineDocumentType.IE07)
            {
                result = new IE07UiDispatcherItem(managerItem,this);
            }
            if (managerItem.Type == MuitineDocumentType.Atr)
            {
                result = new AtrPackageManagerUiDispatcherItem(managerItem, this);
            }
            if (managerItem.Type == MuitineDocumentType.APS)
            {
                result = new ApsUiDispatcherItem(managerItem, this);
            }
            return result;
        }

        public IEnumerable<MuitineDocumentHead> GetDataSources()
        {
            if (this.Documents == null) return new List<MuitineDocumentHead>();
            // Lazy query: it reflects the items present when it is enumerated and skips data
            // sources that are null or not loaded.
            return this.Documents.Select(item => item.DataSource).Where(item => item?.IsLoaded ?? false);
        }

        public void SavePackagesToArchive()
        {
            manager?.ToArchive();
        }

        internal void CloseAction()
        {
            // Order matters: every item's before-close step runs, then the manager closes, then
            // every item's after-close step.
            documents.ForEach(item =>
            {
                item.BeforeCloseAction();
            });

            manager.CloseAction();

            documents.ForEach(item => item.AfterCloseAction());
        }

        /// <summary>
        /// Being async void, errors are shown in an exception box instead of reaching the caller.
        /// Control returns to the caller at the await, while the form's Close runs through
        /// Task.Run.
        /// </summary>
        internal async void CloseMainForm()
        {
            try
            {
                CloseAction();
                await Task.Run(() => MainForm.Close());
            }
            catch (Exception e)
            {
                UiExceptionBox.Show(e);
            }
        }

        public void FullUpdate()
        {
            foreach (var document in documents)
            {
                // Every item gets a full update with true as its argument.
                document.FullUpdate(true);
            }
        }

        public async Task SynchronizeDocuments(IEnumerable<MuitineDocumentEditArgs> argsList,
            IEnumerable<MuitineDocumentEditArgs> existingDocuments = null)
        {
            // Arguments already open, judged by CompareTo returning 0 against an item's EditArgs,
            // are skipped.
            var toOpen = argsList.Where(item =>
            {
                // A document not yet in an archive (a new one, a copy) is never open already.
                var result = item?.Identity == null || !documents.Any(opened => (item?.CompareTo(opened.EditArgs) ?? 1) == 0);
                return result;
            }).ToList();
            if (existingDocuments != null)
            {
                // Documents the caller had open but no longer lists are removed from the manager;
                // the next sync drops their items.
                var toClose = existingDocuments.Where(item => !argsList.Any(opened => (item?.CompareTo(opened) ?? 1) == 0)).ToList();
                manager.RemoveDocuments(toClose);
            }

            var toOpenItems = new List<PackageManagerUiDispacherItem>();

            // Each AddDocument syncs the UI itself, so only these new items are passed to
            // PrepareData.
            foreach (var document in toOpen)
            {
                toOpenItems.Add(AddDocument(document));
            }

            await PrepareData(toOpenItems);

            SynchronizeWithUi();
        }

        public PackageManagerUiDispacherItem AddDocument(MuitineDocumentEditArgs editArgs)
        {
            // The item is found by reference to the manager entry after the sync; null if the sync
            // created none for it.
            var managerItem = manager.AddDocument(editArgs, false);
            SynchronizeWithUi();
            PackageManagerUiDispacherItem result = documents.FirstOrDefault(document => document.ManagerItem == managerItem);
            return result;
        }

        internal async Task CloseDocumentOrForm(PackageManagerUiDispacherItem dispacherItem)
        {
            // Completes at once; all the following work runs synchronously on the caller.
            await Task.CompletedTask;

            var mustClose = false;
            dispacherItem.DataSource.IsValidationMode = false;
            // Closing the last document closes the whole window; otherwise the first other
            // document is activated by clicking its first button.
            if (this.Documents.Count == 1)
            {
                mustClose = true;
            }
            else
            {
                var toActivate = this.Documents.FirstOrDefault(item => item != dispacherItem);
                var button = toActivate.Buttons.FirstOrDefault();
                button.ButtonClick(this, new EventArgs());
            }

            // Removal is posted to the UI context, so it runs after the current handler;
            // CloseAction in CloseMainForm therefore still sees this document in the lists.
            UiSystem.Context.Post(new SendOrPostCallback(state =>
            {
                this.manager.RemoveDocument(dispacherItem.ManagerItem);
                this.SynchronizeWithUi();
            }), null);
            
            if (mustClose) CloseMainForm();
        }

        public async Task PrepareManagerAsync()
        {
            await manager.PrepareDocumentsListAsync();
            this.SynchronizeWithUi();

            // The document opened with this dispatcher's arguments, matched by reference, becomes
            // active and title.
            var firstDoc = this.Documents?.FirstOrDefault(item => item?.ManagerItem?.EditArgs == this.editArgs);
            var active = firstDoc?.Buttons?.FirstOrDefault();
            active?.MakeActive();
            this.SetTitleDocument(firstDoc);
        }

        public async Task OnFormShown()
        {
            // The caption is set once the manager list exists; with no documents, data preparation
            // and the auto-close check are skipped.
            await this.PrepareManagerAsync();
            mainForm.SetFormCaption();
            if (this.documents.Count == 0) return;
            await PrepareData(null);
        }

        public async Task PrepareData(IEnumerable<PackageManagerUiDispacherItem> filteredList = null)
        {
            // A null filteredList means every document. All InvokePrepareData calls run
            // concurrently, and the after-prepare phase starts only when all of them have
            // finished.
            IEnumerable<PackageManagerUiDispacherItem> dataToPrepare = this.documents;
            if(filteredList != null) dataToPrepare = filteredList;
            List<Task> prepareTasks = new List<Task>();
            foreach (var document in dataToPrepare)
            {
                prepareTasks.Add(document.InvokePrepareData(false));
            }
            await Task.WhenAll(prepareTasks);

            List<Task> afterPrepareTasks = new List<Task>();
            foreach (var document in dataToPrepare)
            {
                afterPrepareTasks.Add(document.AfterPrepareDataAsync());
            }
            await Task.WhenAll(afterPrepareTasks);
           
            CheckFormClose();
        }

        public void CheckFormClose()
        {
            // The check always covers all documents, not only the filtered ones; the main form
            // closes only when every item's preparation was canceled and no document form is open.
            if (this.documents.All(item => item.DataSource.IsPrepareDataCanceled) && !this.HasOpenedForms)
                MainForm.Close();
        }

        internal void UpdateForms(bool mustReload = false)
        {
            foreach(var document in documents)
            {
                document.UpdateForms(mustReload);
            }
        }

        internal void InitializeAndShowForm(UiModelForm form, object sender)
        {
            foreach(var document in documents)
            {
                document.InitializeAndShowForm(form, sender);
            }
        }

        internal bool CanCloseForm()
        {
            foreach (PackageManagerUiDispacherItem item in documents)
            {
                // Stops at the first item that refuses; true when every item agrees or there are
                // none.
                if (!item.CanCloseForm()) return false;
            }
            return true;
        }

        public void TriggerActionByName(string actionName)
        {
            // Uses the same item as ActiveForm; nothing is triggered when no item has an active
            // form.
            PackageManagerUiDispacherItem packageManagerUiDispacherItem = documents.FirstOrDefault((PackageManagerUiDispacherItem item) => item.ActiveForm != null);
            packageManagerUiDispacherItem?.TriggerAndInvokeMethod(actionName);
            
        }

        private bool disposed = false;

        protected override void Dispose(bool disposing)
        {
            // The flag keeps items from being disposed twice, yet base.Dispose runs on every call.
            if (!disposed)
            {
                if (disposing)
                {
                    mainForm = null;
                    documents.ForEach(item => item.Dispose());
                    documents.Clear();
                    documents = null;
                }

                disposed = true;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The counter is static, so dispatchers draw successive numbers: the first to ask gets 1,
        /// the next 2.
        /// </summary>
        private int IncrementLoadingCounter() => loadingCounter = loadingCounter + 1;

        private static int loadingCounter = 0;
    }
}
