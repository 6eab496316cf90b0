using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Menu;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Archive;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application
{
    /// <summary>
    /// Menu commands of the Muitine modules, with the helpers the modules share for the active
    /// document window and its package.
    /// </summary>
    public class ModelCommandsFactory : ModelCommandsFactoryCore
    {
        public ModelCommandsFactory(ModulesControllerCore modules) : base(modules)
        {
        }

        /// <summary>
        /// The model form of the active window, null when the active window is not a form.
        /// </summary>
        public UiModelForm GetActiveUiModelForm()
        {
            return (UiSystem.Instance.WindowsManager.ActiveWindow as IUiForm)?.Model as UiModelForm;
        }

        /// <summary>
        /// The document of the active document window, null when no document window is active.
        /// </summary>
        public MuitineDocumentHead GetActiveMuitineDocument()
        {
            var form = GetActiveUiModelForm() as MuitineDocumentCollectionUiModelForm;
            return form?.UiDispatcher?.GetActiveDocument()?.DataSource;
        }

        /// <summary>
        /// Refreshes the active document window; fullUpdate also rebuilds the view state.
        /// </summary>
        public void UpdateActiveDocument(bool fullUpdate)
        {
            var form = GetActiveUiModelForm() as MuitineDocumentCollectionUiModelForm;
            form?.UiDispatcher?.GetActiveDocument()?.FullUpdate(fullUpdate);
        }

        /// <summary>
        /// Gives the arguments the active document as their source, unless they have one.
        /// </summary>
        public void PrepareEditArgsByActiveDocument(MuitineDocumentEditArgs args)
        {
            if (args == null || args.Source != null) return;

            var document = GetActiveMuitineDocument();
            if (document == null) return;

            args.Source = new MuitineDocumentEditArgs
            {
                DocumentKind = document.DocumentKind,
                DataSource = document
            };
        }

        /// <summary>
        /// Adds the document to the package of the active document window when the module allows
        /// it; otherwise the document opens in its own window.
        /// </summary>
        public async void AttachToCurrentPackage(MuitineDocumentEditArgs args)
        {
            try
            {
                var dispatcher = (GetActiveUiModelForm() as MuitineDocumentCollectionUiModelForm)?.UiDispatcher;
                if (!CanAttachToCurrentPackage(dispatcher, args.DocumentKind))
                {
                    MuitineDocumentCollectionUiModelForm.OpenOrActivate(args);
                    return;
                }

                await dispatcher.SynchronizeDocuments(new[] { args });
                // The document joined becomes the active one: its first form is shown.
                var button = dispatcher.Documents.FirstOrDefault(item => item.EditArgs == args)?.Buttons?.FirstOrDefault();
                if (button != null)
                    await button.ActivateFormAsync(this);
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }

        /// <summary>
        /// Whether a document of the type may join the package of the dispatcher.
        /// </summary>
        protected virtual bool CanAttachToCurrentPackage(PackageManagerUiDispatcher dispatcher, MuitineDocumentType documentType)
        {
            return dispatcher != null;
        }

        /// <summary>
        /// Adds the bar of a new document kind (the last segment of newBar under parentBar) with
        /// its commands: a blank document, one made from the active document (in package mode it
        /// joins the active package), and one made from a document picked in the kind's archive.
        /// </summary>
        public void AddNewDocumentCommands(MenuDescriptorCore menu, string parentBar, string newBar, string caption,
            MuitineDocumentType documentType, string subType, ArchiveKind archiveKind)
        {
            menu.AddBar(parentBar, newBar.Split('.').LastOrDefault(), caption);

            menu.AddCommand(newBar, "Tuscias", Lang.GetString("Tuscias"),
                () => OpenNewDocument(documentType, subType, DocumentEngineMode.New));
            menu.AddCommand(newBar, "PagalEinamaji", Lang.GetString("PagalEinamaji"),
                () => OpenNewDocument(documentType, subType, DocumentEngineMode.CloneRecord), null, false,
                () => GetActiveMuitineDocument() != null);
            menu.AddCommand(newBar, "PagalArchyva", Lang.GetString("PagalArchyva"),
                () => ArchiveLauncher.ShowMdiForm(archiveKind,
                    MuitineApplication.Environment.CoreModule.IsPackageMode ? ArchiveMode.CloneCurrentPackage : ArchiveMode.Clone,
                    documentType));
        }

        /// <summary>
        /// Opens a new document of the kind; a clone of the active document joins the active
        /// package in package mode.
        /// </summary>
        private void OpenNewDocument(MuitineDocumentType documentType, string subType, DocumentEngineMode mode)
        {
            var args = new MuitineDocumentEditArgs
            {
                DocumentKind = documentType,
                BdkType = subType,
                Mode = mode
            };
            if (mode == DocumentEngineMode.CloneRecord) args.DocumentLocation = MuitineDocumentLocation.Local;

            // Only a document made from the active one takes it as its source; a blank one (Tuscias) is new.
            if (mode == DocumentEngineMode.CloneRecord)
                PrepareEditArgsByActiveDocument(args);
            if (mode == DocumentEngineMode.CloneRecord && MuitineApplication.Environment.CoreModule.IsPackageMode)
                AttachToCurrentPackage(args);
            else
                MuitineDocumentCollectionUiModelForm.OpenOrActivate(args);
        }

        /// <summary>
        /// Runs the public parameterless method of the active document form with that name.
        /// </summary>
        public void TriggerFormActionByName(string actionName)
        {
            var form = GetActiveUiModelForm() as MuitineDocumentCollectionUiModelForm;
            form?.UiDispatcher?.TriggerActionByName(actionName);
        }
    
        /// <summary>
        /// Runs the EMV gateway (send, read, save, ... as mode says) in the progress window, then
        /// announces the result as a TraderLog data change made by the user (interactive) so the
        /// open lists reload and documents refresh; with logInfoControl a failed run shows its log. Gives the run's result.
        /// </summary>
        public Task<EmvSystemCommunicatorResult> RunEmvSystemCommunicatorTask(EmvSystemCommunicatorCaller caller, TraderApplicationMode mode, object source = null,
            Type targetType = null, TraderMessagesFilter filterMessages = null, string fileName = null, object additionalData = null,
            bool logInfoControl = false, MuitineDocumentType documentType = default)
        {
            var runner = new EmvSystemCommunicator
            {
                Caller = caller,
                Mode = mode,
                Source = source,
                TargetType = targetType,
                Filter = filterMessages,
                FileName = fileName,
                AdditionalData = additionalData,
                DocumentType = documentType
            };
            runner.AttachUiEvents();
            UiSystem.RunDataTaskForm(new DataTaskEventArgs(Lang.GetString("AtnaujintiPranesimuBukle"), runner), true);
            MuitineApplication.Environment.RegisterDataChange(new DataChangeEventArgs(typeof(Mdas.Messages.TraderLog), null, runner.Result, true));
            if (logInfoControl && runner.Result.IsError)
            {
                UiSystem.ShowDialog(() =>
                {
                    var form = new Emv.EmvSystemCommunicatorResultUiModelForm(runner.Result);
                    form.Initialize(UiSystem.Instance.Factory);
                    return form.GetControl() as IUiForm;
                });
            }
            return Task.FromResult(runner.Result);
        }
    }
}
