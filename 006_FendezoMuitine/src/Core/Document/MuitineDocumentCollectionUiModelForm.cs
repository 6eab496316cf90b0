using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document.Validation;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Module;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// The window of a document package: the strip with a tab per document (and a button per form
    /// of it) on top, the document's forms in the area below.
    /// </summary>
    public class MuitineDocumentCollectionUiModelForm : UiModelForm, IMuitineDocumentCollectionUiModelForm
    {
        private static readonly List<MuitineDocumentCollectionUiModelForm> openedForms = new List<MuitineDocumentCollectionUiModelForm>();

        private readonly MuitineDocumentEditArgs editArgs;
        private PackageManagerUiDispatcher uiDispatcher;
        private IUiContainer documentArea;
        private IUiControl notificationBar;
        private MuitineNotificationBarDescriptor notificationBarDescriptor;
        private readonly MuitineDocumentErrorGroupsList errorsList = new MuitineDocumentErrorGroupsList();
        private bool isNotificationBarCollapsed = true;

        public MuitineDocumentCollectionUiModelForm(MuitineDocumentEditArgs editArgs)
        {
            this.editArgs = editArgs;
            UiFormStyle = UiFormStyle.MdiChild;
            InitialMaximized = true;
            Text = editArgs?.DocumentKind.GetTitle() ?? "";
        }

        public PackageManagerUiDispatcher UiDispatcher => uiDispatcher;

        /// <summary>
        /// The area the document forms are shown in.
        /// </summary>
        public IUiContainer DocumentArea => documentArea;

        public MuitineDocumentEditArgs EditArgs => editArgs;

        /// <summary>
        /// The bar below the document with the logic check errors (and the package's documents).
        /// </summary>
        public MuitineNotificationBarDescriptor NotificationBarDescriptor => notificationBarDescriptor;

        /// <summary>
        /// The notification bar is hidden.
        /// </summary>
        public bool IsNotificationBarCollapsed
        {
            get { return isNotificationBarCollapsed; }
            set
            {
                isNotificationBarCollapsed = value;
                if (notificationBar != null)
                    notificationBar.Visible = !value;
            }
        }

        /// <summary>
        /// The window of the package.
        /// </summary>
        public IUiControl Control => UiForm;

        public override IUiControl GetControl()
        {
            var form = base.GetControl() as IUiForm;

            documentArea = Factory.UserInterface.Containers.Panel;
            documentArea.AutoSize = false;
            documentArea.UiDockStyle = UiDockStyle.Fill;
            documentArea.SizeChanged += (sender, e) => uiDispatcher?.AdjustFormLocation();

            uiDispatcher = new PackageManagerUiDispatcher(editArgs, this);
            uiDispatcher.Initialize(Factory);
            var strip = uiDispatcher.GetControl();

            var stripPanel = Factory.UserInterface.Containers.Panel;
            stripPanel.AutoSize = true;
            stripPanel.UiDockStyle = UiDockStyle.Top;
            stripPanel.AddControl(strip);
            uiDispatcher.UiHasBeenSynchronized += (sender, e) => stripPanel.Height = strip.Height;

            notificationBarDescriptor = new MuitineNotificationBarDescriptor(errorsList, error => uiDispatcher?.FocusError(error), CloseErrorList);
            notificationBarDescriptor.Initialize(Factory);
            notificationBar = notificationBarDescriptor.GetControl();
            notificationBar.UiDockStyle = UiDockStyle.Bottom;
            notificationBar.Height = documentArea.Height > 0 ? Math.Max(documentArea.Height / 4, 150) : 150;
            notificationBar.Visible = !isNotificationBarCollapsed;

            form.AddControl(documentArea);
            form.AddControl(notificationBar);
            form.AddControl(stripPanel);

            lock (openedForms)
                openedForms.Add(this);
            return form;
        }

        public override async void OnFormShown()
        {
            base.OnFormShown();
            try
            {
                await uiDispatcher.OnFormShown();
            }
            catch (Exception ex)
            {
                // A window closed while its documents load has freed its strip; the load then
                // ends there.
                if (uiDispatcher != null)
                    UiExceptionBox.Show(ex);
            }
        }

        public void SetFormCaption()
        {
            if (UiForm == null || uiDispatcher == null)
                return;
            Text = uiDispatcher.Caption;
            UiForm.Text = Text;
            // The strip's caption boxes follow the title (a saved document's number).
            uiDispatcher.Documents?.ForEach(item => item.UpdateCaption());
        }

        /// <summary>
        /// Puts a document form's window into the document area.
        /// </summary>
        public void ShowDocumentForm(IUiForm form)
        {
            documentArea.AddControl(form);
            form.Location = new Point(0, 0);
            form.Size = documentArea.Size;
            form.UiShow();
        }

        public MuitineDocument GetActiveDataSource()
        {
            return uiDispatcher?.GetActiveDocument()?.DataSource;
        }

        /// <summary>
        /// Prints the document form shown.
        /// </summary>
        public override void Print()
        {
            uiDispatcher?.ActiveForm?.Print();
        }

        /// <summary>
        /// After a logic check the forms of the package show the new state of their fields.
        /// </summary>
        public void PerformLogicValidateFinished(MuitineDocument document)
        {
            var messages = new List<MuitineMessage>();
            errorsList.Clear();
            if (document != null)
            {
                var groups = new Dictionary<string, MuitineDocumentErrorGroup>();
                foreach (var item in document.GetDocumentItems().OfType<IDocument>())
                    AddErrors(groups, item.Parent?.Name ?? document.Name, item.ValidationResults.Messages, item, messages);
                AddErrors(groups, document.Name, document.ValidationResults.Messages, document, messages);
                errorsList.AddRange(groups.Values);
            }
            uiDispatcher?.FullUpdate();
            (uiDispatcher?.ActiveForm as MuitineDocumentUiModelForm)?.ControlsDispatcher?.SetLogicValidationErrors(messages);
            notificationBarDescriptor?.ErrorsListDescriptor?.PerformRefreshData();
            if (errorsList.ErrorCount > 0)
            {
                IsNotificationBarCollapsed = false;
                notificationBarDescriptor?.ActivateTab(NotificationType.LogicValidation);
            }
        }

        /// <summary>
        /// One group per part of the document, titled by the part's name key.
        /// </summary>
        private static void AddErrors(Dictionary<string, MuitineDocumentErrorGroup> groups, string groupName, IEnumerable<MuitineMessage> source, IDocument node, List<MuitineMessage> messages)
        {
            foreach (var message in source)
            {
                // The document's results hold its items' messages too: each is listed once, with its part.
                if (messages.Contains(message))
                    continue;
                if (message.DataSource == null)
                    message.DataSource = node;
                var key = groupName ?? "";
                if (!groups.TryGetValue(key, out var group))
                {
                    group = new MuitineDocumentErrorGroup { Description = string.IsNullOrEmpty(key) ? "" : Lang.GetString(key) };
                    groups.Add(key, group);
                }
                group.Errors.Add(new BdErrorItem(message));
                messages.Add(message);
            }
        }

        /// <summary>
        /// Hides the notification bar (its close button).
        /// </summary>
        public void CloseErrorList(object sender, EventArgs e)
        {
            IsNotificationBarCollapsed = true;
        }

        /// <summary>
        /// Refreshes the controls of all forms of the package; with mustReload the forms are
        /// built again.
        /// </summary>
        public void UpdateForms(bool mustReload = false)
        {
            uiDispatcher?.UpdateForms(mustReload);
        }

        public void SuspendLayout()
        {
            UiForm?.SuspendDrawing();
        }

        public void ResumeLayout(bool refresh)
        {
            UiForm?.ResumeDrawing(refresh);
        }

        /// <summary>
        /// Adds a document to this package, loads it and returns its tab.
        /// </summary>
        public async Task<PackageManagerUiDispacherItem> AddDocument(MuitineDocumentEditArgs args)
        {
            args.CurrentPackage = this;
            var item = uiDispatcher.AddDocument(args);
            await uiDispatcher.PrepareData(new[] { item });
            return item;
        }

        public override void BeforeCloseAction()
        {
            base.BeforeCloseAction();
            uiDispatcher?.CloseAction();
        }

        public override void OnFormClosed(object sender, EventArgs args)
        {
            lock (openedForms)
                openedForms.Remove(this);
            base.OnFormClosed(sender, args);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (openedForms)
                    openedForms.Remove(this);
                uiDispatcher?.Dispose();
                uiDispatcher = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The loaded documents of all open package windows.
        /// </summary>
        public static IEnumerable<MuitineDocumentHead> GetDataSources()
        {
            List<MuitineDocumentCollectionUiModelForm> forms;
            lock (openedForms)
                forms = openedForms.ToList();
            return forms.SelectMany(form => form.UiDispatcher?.GetDataSources() ?? Enumerable.Empty<MuitineDocumentHead>()).ToList();
        }

        /// <summary>
        /// The open tab of the document the arguments name, or null.
        /// </summary>
        public static PackageManagerUiDispacherItem GetOpenedDocument(MuitineDocumentEditArgs args)
        {
            // A document not yet in an archive (a new one, a copy) is never open already.
            if (args == null || args.Identity == null)
                return null;
            List<MuitineDocumentCollectionUiModelForm> forms;
            lock (openedForms)
                forms = openedForms.ToList();
            return forms.Where(form => form.UiDispatcher?.Documents != null)
                .SelectMany(form => form.UiDispatcher.Documents)
                .FirstOrDefault(item => item.EditArgs != null && args.CompareTo(item.EditArgs) == 0);
        }

        /// <summary>
        /// Activates the window that has the document open, or opens a new package window for it.
        /// </summary>
        public static void OpenOrActivate(MuitineDocumentEditArgs args)
        {
            var opened = GetOpenedDocument(args);
            if (opened != null)
            {
                opened.UiDispatcher.MainForm?.UiForm?.Activate();
                opened.GetActiveButton(args)?.ButtonClick(opened, EventArgs.Empty);
                return;
            }
            ((CustomsModuleFactory)MuitineApplication.Environment.CustomsModule.Factory).ShowMdiForm(() => new MuitineDocumentCollectionUiModelForm(args));
        }
    }
}
