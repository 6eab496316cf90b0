/*
 * Base UI dispatcher item for warehouse documents of type T, which derives from MsHead. It
 * connects document requests to UI pickers, dialogs and messages, keeps the view in step with data
 * changes, and builds the dispatcher caption. AttachDocumentEvents subscribes handlers to the
 * head's form, file and message requests and to its SVS pick requests, then turns on validation
 * mode. RegisterEvents and UnregisterEvents add and remove OnDataChange on the application's data
 * change registrator. Derived classes supply the preview form and the caption texts;
 * DefineDocumentForms stores the preview form, and OnFormShown closes the main form when that form
 * has no document.
 */
using Fendezo.Framework.Core;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.Kpn;
using Fendezo.Muitine.Basic.UserDB;
using Organizacijos = Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Muitine.SVS.Data;
using Fendezo.Muitine.Dtar;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Core.Messages;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary> Definuoja sandėlio dokumento UI bazinio tipo procesorių. Šis UI elementas kontroliuoja
    /// viso dokumento narių prisiejimą prie UI funkcijų</summary>
    /// <typeparam name="T"> Dokumento įrašo išvestinės klasės tipas </typeparam>
    public abstract class MsHeadUiDispatcherItemBase<T>: PackageManagerUiDispacherItem
        where T : MsHead, new()
    {
      protected abstract UiModelSimpleEditForm GetMsHeadEditUiModelForm();
      /// <summary>
      /// DefineDocumentForms calls this and keeps the result in MsStorageHeadForm.
      /// </summary>
      protected abstract MsHeadPreviewUiModelFormBase<T> GetMsHeadPeviewUiModelForm();
      /// <summary>
      /// Caption returns this text when the document's Reference is null or blank.
      /// </summary>
      protected abstract string CaptionWithoutNumber { get; }
      /// <summary>
      /// Caption joins this text with a non-blank Reference as "prefix - reference".
      /// </summary>
      protected abstract string CaptionWithNumberPrefix { get; }


      /// <summary> Konstruktorius</summary>
      public MsHeadUiDispatcherItemBase(): base() { }

      /// <summary> Konstruktorius</summary>
      public MsHeadUiDispatcherItemBase(dok_pak managerItem, PackageManagerUiDispatcher uiDispatcher)
        : base(managerItem, uiDispatcher) { }

      /// <summary>
      /// Expects sender to be both an MsHead and an ISVSDataHolder. A null result from either
      /// as-cast throws inside the try, and UiExceptionBox reports it. Subscriptions made before
      /// the throw stay attached.
      /// </summary>
      public override void AttachDocumentEvents(MuitineDocumentHead sender)
      {
        base.AttachDocumentEvents(sender);

        var head = sender as MsHead;

        try
        {
          // Each Choose...Request handler hands ShowRequestForm a delegate that builds and
          // initializes the picker form. The same event args go both to the form and to
          // ShowRequestForm.
          head.ChooseHomeCompanyFormRequest += (eventArgs) =>
            ShowRequestForm(() =>
            {
              var form = new OrgaListPickerUiModeForm<Organizacijos.orgalie>(
                (args) => new OrgalieEditUiModelDescriptor(args));

              form.Initialize(UiSystem.Instance.Factory, eventArgs);
              return form;
            },
            eventArgs);

          // The user is asked a warning question built from the company's EORI number and Title1.
          // If the question is cancelled, args.Cancel is set and no edit form is shown.
          head.ShowHomeCompanyRequest += (args) =>
          {
            var orgalie = args.DataSource as Organizacijos.orgalie;

            var questionArgs = new QuestionEventArgs(
                Lang.GetString("SavininkoNeraOrganizacijuSarase",
                    orgalie.Company.EoriNo, orgalie.Company.Title1));

            ShowQuestionWarning(questionArgs);

            if (questionArgs.Cancel)
            {
              args.Cancel = true;
              return;
            }

            ShowRequestForm(() =>
            {
              // The controller opens the given orgalie record in edit mode, so the form edits that
              // record.
              var structure = new OrgaUiModelController(Factory, orgalie);
              structure.IsEditMode = true;
              var form = new ClassificationEditForm((argsController) => new OrgalieEditUiModelDescriptor(argsController));

              // The form title comes from the table caption registered for T. If no table is
              // found, the form keeps its default text.
              var tableFactory = new DefaultTableFactory();
              var headTable = tableFactory.GetTable(MuitineApplication.Environment, typeof(T));
              if (headTable != null)
                form.Text = Lang.GetString(headTable.Caption);

              form.Initialize(structure, false);
              // After load, the form is placed against a rectangle offset by half its own width
              // and height. For example, a 400x300 form over a document area at (10,20) gives a
              // 100x20 rectangle at (210,170).
              form.AfterFormLoad += (formObject, e) =>
              {
                if (formObject is IUiForm uiForm)
                {
                  var screenRectangle = UiDispatcher.MainForm.DocumentArea.RectangleToForm;
                  var centeredRectangle = new Rectangle(screenRectangle.X + uiForm.Width / 2, screenRectangle.Y + uiForm.Height / 2, 100, 20);
                  uiForm.AdjustLocationByControlRectangle(centeredRectangle);
                }
              };

              return form;
            },
            args);
          };

          head.ChooseForeignCompanyFormRequest += (eventArgs) =>
            ShowRequestForm(() =>
            {
              var form = new OrgaListPickerUiModeForm<Organizacijos.orgauzs>(
                (args) => new OrgauzsEditUiModelDescriptor(args));
              form.Initialize(UiSystem.Instance.Factory, eventArgs);
              return form;
            },
            eventArgs);

          head.ChooseKpnCode8FormRequest += (eventArgs) =>
            ShowRequestForm(() =>
            {
              var form = new Kpn8UiModelForm(eventArgs);
              form.Initialize(UiSystem.Instance.Factory);
              return form;
            },
            eventArgs);

          head.ChooseKpnCode10FormRequest += (eventArgs) =>
            ShowRequestForm(() =>
            {
              var form = new Kpn10UiModelForm(eventArgs);
              form.Initialize(UiSystem.Instance.Factory);
              return form;
            },
            eventArgs);

          head.ChooseGoodsFormRequest += (eventArgs) =>
           ShowRequestForm(() =>
           {
             var form = new PrekListPickerUiModelForm((args) => new OrgaprekEditUiModelDescriptor(args));
             form.Initialize(UiSystem.Instance.Factory, eventArgs);
             return form;
           },
           eventArgs
           );

          // These requests are forwarded to method-group handlers with their original args.
          head.ExecuteDataTaskRequest += RunDataTaskForm;
          head.ShowWarningRequest += ShowWarning;
          head.ShowQuestionWarningRequest += ShowQuestionWarning;
          head.ShowExceptionRequest += ShowException;
          // Send runs the file dialog synchronously on the UI context, so dataArgs is updated
          // before the raiser continues. Cancel is true unless the picked path names an existing
          // file. SearchText receives the picked result in both cases.
          head.ShowFileNameDialogRequest += dataArgs =>
          {
            UiSystem.Context.Send(state =>
              {
                var result = UiSystem.Instance.Factory.UserInterface.FilePickers.ShowFileNameDialog(dataArgs.SearchText, null);
                if (!File.Exists(result))
                  dataArgs.Cancel = true;
                else
                  dataArgs.Cancel = false;
                dataArgs.SearchText = result;
              }, null
            );
          };
          // SVS pick requests are also run synchronously on the UI context. If the SVS module or
          // its factory is absent, or the factory is not an SVSModuleFactory, the null-conditional
          // chain does nothing.
          var svsHolder = sender as ISVSDataHolder;
          svsHolder.SvsHeadersPickRequest += (eventArgs) =>
          {
            UiSystem.Context.Send(state =>
              {
                (MuitineApplication.Environment?.SVSModule?.Factory as SVSModuleFactory)?.PickSvsHeaders(state as SvsHeadersDataEventArgs);
              }, eventArgs
            );
          };
          svsHolder.SvsLinesPickRequest += (eventArgs) =>
          {
            UiSystem.Context.Send(state =>
              {
                (MuitineApplication.Environment?.SVSModule?.Factory as SVSModuleFactory)?.PickSvsDetails(state as SvsDetailDataEventArgs);
              }, eventArgs
            );
          };
          // Set last, so validation mode is turned on only after every subscription above has
          // succeeded.
          head.IsValidationMode = true;
        }
        catch (Exception err)
        {
          UiExceptionBox.Show(err, null);
          head = null;
        }
      }

      /// <summary>
      /// Handler for ExecuteDataTaskRequest; it passes the args on with the flag set to true.
      /// </summary>
      protected void RunDataTaskForm(DataTaskEventArgs eventArgs)
      {
        UiSystem.RunDataTaskForm(eventArgs, true);
      }

      /// <summary>
      /// TraderLog changes that carry an EmvSystemCommunicatorResult update the MRN and then also
      /// reach the refresh. Other TraderLog identity objects are ignored. Apart from TraderLog,
      /// only MsStorageHead and MsReleaseHead changes trigger a refresh.
      /// </summary>
      void OnDataChange(DataChangeEventArgs data)
      {
        if (data == null) return;

        if (data.Type == typeof(TraderLog))
        {
          if (!(data.IdentityObject is EmvSystemCommunicatorResult result))
            return;
          UpdateMrn(result.LastUpdated);
        }
        else if (data?.Type != typeof(MsStorageHead) && data?.Type != typeof(MsReleaseHead))
          return;

        // Post queues the refresh on the UI context without blocking the code that raised the
        // notification.
        UiSystem.Context.Post(sender =>
        {
          Refresh();
        }, null);
      }

      protected override void RegisterEvents()
      {
        base.RegisterEvents();
        // Must be balanced by UnregisterEvents. Otherwise the registrator keeps calling this item
        // and keeps it alive.
        MuitineApplication.Environment.DataChangeRegistrator.DataChanged += OnDataChange;
      }

      protected override void UnregisterEvents()
      {
        base.UnregisterEvents();
        // Removes the same method-group handler that RegisterEvents added.
        MuitineApplication.Environment.DataChangeRegistrator.DataChanged -= OnDataChange;
      }

      /// <summary>
      /// Finds the first log entry whose trimmed cbdidnr equals DeclarationId, so " D1 " matches
      /// "D1". A non-blank cmrnnum from that entry becomes DeclarationMrn. Once any entry matches,
      /// FullUpdate(false) is posted even if no MRN was copied.
      /// </summary>
      void UpdateMrn(IEnumerable<TraderLog> lastUpdated)
      {
        var storageHeadSource = DataSource as MsHead;
        if (storageHeadSource == null)
          return;

        var returnedMessage = lastUpdated?.FirstOrDefault(item => item?.cbdidnr?.Trim() == storageHeadSource?.DeclarationId);
        if (returnedMessage == null)
          return;

        if (!string.IsNullOrWhiteSpace(returnedMessage?.cmrnnum))
          storageHeadSource.DeclarationMrn.Value = returnedMessage?.cmrnnum ?? "";

        UiSystem.Context.Post(sender =>
        {
          FullUpdate(false);
        }, null);
      }

      /// <summary> Dokumento pavadinimas dispečeriui</summary>
      public override string Caption
      {
        // For example, prefix "P" and Reference "R-5" give "P - R-5". A null DataSource, a
        // non-MsHead DataSource or a blank Reference gives CaptionWithoutNumber.
        get
        {
          string result = CaptionWithoutNumber;
          var number = ((DataSource as MsHead)?.Reference);
          if (!string.IsNullOrWhiteSpace(number))
            result = $"{CaptionWithNumberPrefix} - {number}";

          return result;
        }
      }

      /// <summary>
      /// S.1C
      /// Pagrindinė dokumento konteinerinė forma.
      /// </summary>
      public MsHeadPreviewUiModelFormBase<T> MsStorageHeadForm { get; private set; }

      /// <summary>
      /// Registers the derived preview form as a document form. OnFormShown later checks
      /// MsStorageHeadForm, which is set here.
      /// </summary>
      public override void DefineDocumentForms()
      {
        MsStorageHeadForm = GetMsHeadPeviewUiModelForm();
        AddDocumentForm(MsStorageHeadForm);
      }

      /// <summary>
      /// After the base handling, a missing preview form or a form with no document causes the main
      /// form to be closed through UiSystem.StartNew rather than inline.
      /// </summary>
      public override void OnFormShown()
      {
        base.OnFormShown();
        if (MsStorageHeadForm?.Document == null)
        {
          UiSystem.StartNew(() => UiDispatcher.MainForm.Close());
        }
      }
    }
}
