using Fendezo.Framework.Core.Reports;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// A document as the package manager opens it: loading state, the arguments it was opened
    /// with, archive and lock state, and the requests it sends to the forms.
    /// </summary>
    public abstract class MuitineDocumentHead : MuitineDocument
    {
        /// <summary>
        /// Raised when the forms of the document must rebuild their controls.
        /// </summary>
        public event Action ReloadFormRequest;

        public event Action<DataTaskEventArgs> ExecuteDataTaskRequest;

        public event Action<string, string, UiMessageBoxIcon> ShowWarningRequest;

        public event Action<Exception> ShowExceptionRequest;

        public event Action<QuestionEventArgs> ShowQuestionWarningRequest;

        public event Action<DataSourceEventArgs> ShowFileNameDialogRequest;

        /// <summary>
        /// Asks the forms to pick a company from the register of home companies.
        /// </summary>
        public event Action<DataSourceEventArgs> ChooseHomeCompanyFormRequest;

        /// <summary>
        /// Asks the forms to pick a company from the register of foreign companies.
        /// </summary>
        public event Action<DataSourceEventArgs> ChooseForeignCompanyFormRequest;

        public void ChooseHomeCompany(DataSourceEventArgs eventArgs)
        {
            ChooseHomeCompanyFormRequest?.Invoke(eventArgs);
        }

        public void ChooseForeignCompany(DataSourceEventArgs eventArgs)
        {
            ChooseForeignCompanyFormRequest?.Invoke(eventArgs);
        }

        /// <summary>
        /// Raised when a value of the document changes.
        /// </summary>
        public event Action<object> InfoChanged;

        /// <summary>
        /// The arguments the document was opened with.
        /// </summary>
        public MuitineDocumentEditArgs EditArgs { get; set; }

        public Exception LoadException { get; set; }

        /// <summary>
        /// Set when loading was stopped (by the user or a refused request); the package then
        /// closes the document.
        /// </summary>
        public bool IsPrepareDataCanceled { get; protected set; }

        [NotMapped]
        public bool IsNewDocumentCreated { get; set; }

        /// <summary>
        /// The document was read without the user interface.
        /// </summary>
        public bool IsSilentMode { get; private set; }

        /// <summary>
        /// Subfolder of the print templates with this document's own templates, or null.
        /// </summary>
        public virtual string AdditionalPrintTemplatePath => null;

        [NotMapped]
        public bool IsPreviewMode { get; set; }

        /// <summary>
        /// The next save does not send the document to SVS.
        /// </summary>
        [NotMapped]
        public bool SkipSendToSvs { get; set; }

        /// <summary>
        /// The document was made from another one (its arguments name a source).
        /// </summary>
        public bool CreatedFromOtherDocument => EditArgs?.Source != null;

        /// <summary>
        /// Set while a print of the document runs from the menu, so the document shows its summary.
        /// </summary>
        [NotMapped]
        public bool ShowSummaryTabWhenPrintingStarted { get; set; }

        /// <summary>
        /// The number the document is known by; document kinds with a registration number of
        /// their own override it.
        /// </summary>
        public virtual string RegistrationNumber => IdentityString;

        public override bool IsChanged
        {
            get { return base.IsChanged; }
            set
            {
                base.IsChanged = value;
                if (value)
                    InfoChanged?.Invoke(this);
            }
        }

        [NotMapped]
        public bool IsConvertedFromXML { get; set; }

        [NotMapped]
        public bool IsConvertedFromPmf { get; set; }

        /// <summary>
        /// Who holds the document's lock, when another user does.
        /// </summary>
        public DocumentLockInfo LockInfo { get; set; }

        public virtual string CanSaveFromXmlWarningText => Lang.GetString(nameof(CanSaveFromXmlWarningText));

        public virtual string CanSaveFromPmfWarningText => Lang.GetString(nameof(CanSaveFromPmfWarningText));

        public virtual string OtherUserLockedWarningText => Lang.GetString(nameof(OtherUserLockedWarningText), LockInfo?.User);

        public virtual string CanUserSaveWarningText => Lang.GetString(nameof(CanUserSaveWarningText));

        /// <summary>
        /// Font family of the document's forms and print; empty means the system font.
        /// </summary>
        public string PrintFontName { get; set; }

        /// <summary>
        /// The document may go to the archive as it is (it can be saved and is loaded).
        /// </summary>
        public virtual bool CanSaveDirect => CanSave && IsLoaded;

        public virtual string IdentityString => EditArgs?.Identity?.ToString();

        /// <summary>
        /// The kind its class says (TIR, CMR, ...); a class that says none (BD) is of the kind it was opened as.
        /// </summary>
        public override MuitineDocumentType DocumentKind => base.DocumentKind != MuitineDocumentType.Undefined ? base.DocumentKind : EditArgs?.DocumentKind ?? base.DocumentKind;

        public override Font GetDocumentDefaultFont()
        {
            var defaultFont = base.GetDocumentDefaultFont();
            if (string.IsNullOrWhiteSpace(PrintFontName))
                return defaultFont;
            return new Font(PrintFontName, defaultFont.Size);
        }

        /// <summary>
        /// Reads or creates the document as the arguments say. False when the document could not
        /// be opened.
        /// </summary>
        public bool PrepareData(MuitineDocumentEditArgs editArgs)
        {
            return PrepareData(editArgs, false);
        }

        /// <summary>
        /// As PrepareData; with isSilentMode the document is read without the user interface (no
        /// requests to forms), e.g. to move it to the archive directly.
        /// </summary>
        public bool PrepareData(MuitineDocumentEditArgs editArgs, bool isSilentMode)
        {
            IsSilentMode = isSilentMode;
            EditArgs = editArgs;
            IsPrepareDataCanceled = false;
            LoadException = null;
            var result = LoadData(editArgs);
            if (!result)
                IsPrepareDataCanceled = true;
            IsLoaded = result;
            return result;
        }

        /// <summary>
        /// Reads the document from editArgs.DocumentLocation (or creates it for a new one);
        /// false when loading was canceled.
        /// </summary>
        protected abstract bool LoadData(MuitineDocumentEditArgs editArgs);

        /// <summary>
        /// Saves the document into its archive.
        /// </summary>
        public abstract Task ToArchiveAsync();

        public void ToArchive()
        {
            Task.Run(() => ToArchiveAsync()).Wait();
        }

        /// <summary>
        /// A new, empty document of the kind (its registered class).
        /// </summary>
        public static MuitineDocumentHead GetEmptyDocumentByType(MuitineDocumentType documentType)
        {
            var clrType = documentType.GetClrType();
            if (clrType == null)
                throw new InvalidOperationException(Lang.GetString("DocumentTypeIsNotSupported", documentType));
            return (MuitineDocumentHead)Activator.CreateInstance(clrType);
        }

        /// <summary>
        /// The task that runs the logic check of the document: every item is validated, then the
        /// forms are told the check ended (they show the errors).
        /// </summary>
        public virtual SimpleDataTaskRunner GetLogicValidateRunner()
        {
            return new LogicValidateRunner(this);
        }

        private class LogicValidateRunner : SimpleDataTaskRunner
        {
            private readonly MuitineDocumentHead document;

            public LogicValidateRunner(MuitineDocumentHead document) : base(document.EnvironmentCore, false)
            {
                this.document = document;
            }

            protected override void RunAction()
            {
                document.Validate();
                document.NotifyLogicValidationFinished();
            }
        }

        public MuitineDocumentEditArgs GetMuitineDocumentEditArgs()
        {
            return EditArgs;
        }

        /// <summary>
        /// Documents that open together with this one (in the same package).
        /// </summary>
        public virtual IEnumerable<MuitineDocumentEditArgs> GetAdditionalDocuments(MuitineDocumentEditArgs editArgs)
        {
            return Enumerable.Empty<MuitineDocumentEditArgs>();
        }

        /// <summary>
        /// Kinds that can be made from selected documents of this kind.
        /// </summary>
        public virtual IEnumerable<MuitineDocumentType> SupportedNewByOldTypes()
        {
            return Enumerable.Empty<MuitineDocumentType>();
        }

        /// <summary>
        /// Kinds whose archive can be the source of a new document of this kind.
        /// </summary>
        public virtual IEnumerable<MuitineDocumentType> SupportedNewByArchiveTypes()
        {
            return Enumerable.Empty<MuitineDocumentType>();
        }

        /// <summary>
        /// Lets a document kind give a print template another data source for particular
        /// template files; by default the template prints the document as it is.
        /// </summary>
        public virtual void GetDifferentDataSourceForSpecificPrintReport(DataRootReportTemplate template)
        {
        }

        /// <summary>
        /// Runs a goods function (import, delete, insert, ...) of the document on the item the
        /// user is on; kinds without goods functions do nothing.
        /// </summary>
        public virtual Task GoodFunctionRunAsync(IDocument document, BdGoodOperationMode mode, IDocument documentAct)
        {
            return Task.CompletedTask;
        }

        public virtual Task ReloadForm()
        {
            ReloadFormRequest?.Invoke();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Counts the document as unchanged from now on, with all its parts.
        /// </summary>
        public virtual void ResetIsChanged()
        {
            var visited = new HashSet<object>();
            var pending = new Stack<IDocument>();
            pending.Push(this);
            while (pending.Count > 0)
            {
                var node = pending.Pop();
                if (!visited.Add(node))
                    continue;
                if (node is DocumentGroup group)
                {
                    group.IsChanged = false;
                    foreach (var child in group.GetChildren())
                        pending.Push(child);
                }
                else if (node is System.Collections.IEnumerable list && !(node is Fendezo.Framework.Core.Documents.IDocumentItem))
                {
                    foreach (var child in list.OfType<IDocument>())
                        pending.Push(child);
                }
            }
        }

        public void ShowException(Exception ex)
        {
            if (ShowExceptionRequest != null)
                ShowExceptionRequest(ex);
            else
                UiSystem.ShowException(ex);
        }

        public void ShowWarning(string message, string caption, UiMessageBoxIcon icon)
        {
            ShowWarningRequest?.Invoke(message, caption, icon);
        }

        /// <summary>
        /// A warning with its icon; a null caption takes the usual "Attention" one. With no handler
        /// of ShowWarningRequest the box is shown here, with sound when playSound says so.
        /// </summary>
        public void ShowWarning(string message, bool playSound, string caption, UiMessageBoxIcon icon)
        {
            caption = caption ?? Lang.GetString("Attention");
            if (ShowWarningRequest != null)
                ShowWarningRequest(message, caption, icon);
            else
                UiSystem.ShowWarning(message, Lang.GetString("DDS_CMD_OK"), caption, icon, playSound);
        }

        /// <summary>
        /// A warning with the usual "Attention" caption.
        /// </summary>
        public void ShowWarning(string message)
        {
            ShowWarning(message, Lang.GetString("Attention"), UiMessageBoxIcon.Warning);
        }

        /// <summary>
        /// Asks the user; true when the first button was chosen.
        /// </summary>
        protected bool AskQuestion(QuestionEventArgs eventArgs)
        {
            ShowQuestionWarningRequest?.Invoke(eventArgs);
            return !eventArgs.Cancel;
        }

        protected void ExecuteDataTask(DataTaskEventArgs eventArgs)
        {
            ExecuteDataTaskRequest?.Invoke(eventArgs);
        }

        /// <summary>
        /// Runs a task of the document in the window that shows its progress.
        /// </summary>
        public void ExecuteDataTaskRunner(string caption, SimpleDataTaskRunner runner)
        {
            ExecuteDataTask(new DataTaskEventArgs(caption, runner));
        }

        protected void ShowFileNameDialog(DataSourceEventArgs eventArgs)
        {
            ShowFileNameDialogRequest?.Invoke(eventArgs);
        }

        /// <summary>
        /// Detaches every form from the document's requests (when its package item closes).
        /// </summary>
        public virtual void ClearSubscribers()
        {
            ReloadFormRequest = null;
            ClearLogicValidateFinished();
            ExecuteDataTaskRequest = null;
            ShowWarningRequest = null;
            ShowExceptionRequest = null;
            ShowQuestionWarningRequest = null;
            ShowFileNameDialogRequest = null;
            ChooseHomeCompanyFormRequest = null;
            ChooseForeignCompanyFormRequest = null;
            InfoChanged = null;
        }
    }
}
