/*
 * Connects a DtarHead document package item to the user interface. When a document is attached,
 * its header-edit, company-picker, KPN-code, warning, question, exception, data-task and file-name
 * requests are answered with the matching UI, and validation mode is switched on. While events are
 * registered, a data-change notice for the same document type and id reloads the document and its
 * preview form, then refreshes the item on the UI context. After data preparation, any BD
 * documents among the dispatcher's data sources go to a DtarBdDocumentCreator. The caption adds
 * the reference UCR, and the main form closes when the preview form has no document.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Kpn;
using Fendezo.Muitine.Basic.UserDB;
using Organizacijos = Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Linq;

namespace Fendezo.Muitine.Dtar
{
  public class DtarHeadUiDispatcherItem : PackageManagerUiDispacherItem
  {
    public DtarHeadUiDispatcherItem() { }

    public DtarHeadUiDispatcherItem(dok_pak managerItem, PackageManagerUiDispatcher uiDispatcher)
      : base(managerItem, uiDispatcher)
    { }

    public override void AttachDocumentEvents(MuitineDocumentHead sender)
    {
      base.AttachDocumentEvents(sender);
      // If sender is not a DtarHead, head is null and the first subscription below throws; the
      // catch shows that error, but the base attachment has already run.
      DtarHead head = sender as DtarHead;

      try
      {
        // Each form request builds its form inside a factory delegate, so ShowRequestForm receives
        // the form's construction together with the event args.
        head.ChangeHeaderFormRequest += (eventArgs) =>
        {
          ShowRequestForm(() =>
          {
            var form = new DtarHeadEditUiModelForm();
            form.Initialize(UiSystem.Instance.Factory, eventArgs.DataSource);
            return form;
          }, eventArgs);
        };

        head.ChooseHomeCompanyFormRequest += (eventArgs) =>
        {
          ShowRequestForm(() =>
          {
            var form = new OrgaListPickerUiModeForm<Organizacijos.orgalie>((args) => new OrgalieEditUiModelDescriptor(args));
            form.Initialize(UiSystem.Instance.Factory, eventArgs);
            return form;
          }, eventArgs);
        };

        head.ChooseKpnCode8FormRequest += (eventArgs) =>
        {
          ShowRequestForm(() =>
          {
            Kpn10UiModelForm form = new Kpn10UiModelForm(eventArgs);
            form.Initialize(UiSystem.Instance.Factory);
            return form;
          }, eventArgs);
        };

        head.ExecuteDataTaskRequest += RunDataTaskForm;
        head.ShowWarningRequest += ShowWarning;
        head.ShowQuestionWarningRequest += ShowQuestionWarning;
        head.ShowExceptionRequest += ShowException;
        head.ShowFileNameDialogRequest += (dataArgs) =>
        {
          // Send runs synchronously on the UI context, so Cancel and SearchText are already set
          // when the document's raise of the event returns.
          UiSystem.Context.Send((state) =>
          {
            string fileName = UiSystem.Instance.Factory.UserInterface.FilePickers.ShowFileNameDialog(dataArgs.SearchText);
            // Cancel is set whenever the chosen path names no existing file, yet SearchText still
            // receives that path.
            if (!System.IO.File.Exists(fileName))
              dataArgs.Cancel = true;
            else
              dataArgs.Cancel = false;
            dataArgs.SearchText = fileName;
          }, null);
        };

        // Set only after every handler above is subscribed.
        head.IsValidationMode = true;
      }
      catch (Exception err)
      {
        UiExceptionBox.Show(err);
        head = null;
      }
    }

    protected void RunDataTaskForm(DataTaskEventArgs eventArgs)
    {
      UiSystem.RunDataTaskForm(eventArgs, true);
    }
    protected override void RegisterEvents()
    {
      base.RegisterEvents();
      // Paired with the removal in UnregisterEvents, so the item stops reloading once
      // unregistered.
      MuitineApplication.Environment.DataChangeRegistrator.DataChanged += OnDataChange;
    }

    protected override void UnregisterEvents()
    {
      base.UnregisterEvents();
      MuitineApplication.Environment.DataChangeRegistrator.DataChanged -= OnDataChange;
    }
    private async void OnDataChange(DataChangeEventArgs data)
    {
      try
      {
        // The notice must match on runtime type and then on Id; a null Id yields a null
        // comparison, which is not 0, so it returns.
        if (data?.Type != DataSource?.GetType())
          return;

        DtarHead dtar = DataSource as DtarHead;
        if (dtar?.Id?.CompareTo(data?.Identity) != 0)
          return;

        ((DtarHead)DataSource).Reload();

        // Only the first button holding a preview form is reloaded; with none, only the document
        // itself has been reloaded.
        var headForm = Buttons?.FirstOrDefault((button) => button.Form is DtarHeadPreviewUiModelForm)?.Form as DtarHeadPreviewUiModelForm;
        if (headForm == null)
          return;

        await headForm.Reload();

        // Refresh is queued on the UI context after the preview reload completes.
        UiSystem.Context.Post((sender) => Refresh(), null);

        return;
      }
      catch (Exception err)
      {
        // The handler is async void, so failures are reported here instead of reaching the raiser
        // of DataChanged.
        ShowException(err);
      }
    }

    internal override async System.Threading.Tasks.Task AfterPrepareDataAsync()
    {
      var bdDocuments = UiDispatcher.GetDataSources().Where((item) => item is Customs.BD.BDDocument).Cast<Customs.BD.BDDocument>();
      // With no BD documents the creator is never built or run.
      if (bdDocuments.Count() == 0)
        return;

      DtarHead dtarHead = DataSource as DtarHead;
      DtarBdDocumentCreator dtarBdDocumentCreator = new DtarBdDocumentCreator(MuitineApplication.Environment)
      {
        Source = dtarHead,
        Mode = DtarBdDocumentCreatorMode.DtarSrekasParkraupimas,
        Bd = bdDocuments,
      };
      dtarBdDocumentCreator.ThrowsException = false;
      await dtarBdDocumentCreator.RunAsync();
    }

    public override string Caption
    {
      get
      {
        string caption = Lang.GetString("Siunta");
        DocumentItem<string> number = (DataSource as DtarHead)?.ReferenceUCR;
        // For example, a ReferenceUCR of "ABC" gives the translated "Siunta" followed by " - ABC",
        // while a blank or missing value leaves the plain word.
        if (!string.IsNullOrWhiteSpace(number))
          caption = $"{Lang.GetString("Siunta")} - {number}";
        return caption;
      }
    }

    public DtarHeadPreviewUiModelForm DtarHeadForm
    {
      get;
      private set;
    }

    public override void DefineDocumentForms()
    {
      // Kept in a property so OnFormShown can check whether the form got a document.
      DtarHeadForm = GetDtarHeadPeviewUiModelForm();
      AddDocumentForm(DtarHeadForm);
    }

    private DtarHeadPreviewUiModelForm GetDtarHeadPeviewUiModelForm()
    {
      DtarHeadPreviewUiModelForm form = new DtarHeadPreviewUiModelForm(this);
      form.Initialize(Factory);
      return form;
    }

    public override void OnFormShown()
    {
      base.OnFormShown();

      if (DtarHeadForm?.Document == null)
      {
        // The close is handed to UiSystem.StartNew, so it does not run inside the shown handler
        // itself.
        UiSystem.StartNew(() => UiDispatcher.MainForm.Close());
      }
    }
  }
}
