/*
 * Connects a CMR document's UI requests to the dialogs that answer them and defines the document
 * form for a package item. AttachDocumentEvents subscribes one handler per request. Each picker or
 * list handler gives ShowRequestForm a lambda that builds and initializes the form, together with
 * the event arguments. DefineDocumentForms stores the form it creates in a field, and OnFormShown
 * reads that field back: if the form or its document is missing, the main window is closed.
 * Caption shows the document's header value once a CMR document is attached.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using System;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class CmrPackageManagerUiDispatcherItem : PackageManagerUiDispacherItem
    {
        private CmrDocumentUiModelForm cmrDocumentForm;

        /// <summary>
        /// The base attach runs first, then the CMR-specific requests are wired. Any exception
        /// raised while subscribing is shown in an exception box rather than thrown, so handlers
        /// after the failing step stay unattached.
        /// </summary>
        public override void AttachDocumentEvents(MuitineDocumentHead sender)
        {
            base.AttachDocumentEvents(sender);

            CmrDocument documentSource = sender as CmrDocument;
            try
            {
                // The type-pick request gets a handler here only when the customs module setting
                // CMR_KlaustiBlanko is true.
                if (MuitineApplication.Environment.CustomsModule.CMR_KlaustiBlanko)
                {
                    // A factory lambda is passed instead of a built form, so each form is created
                    // and initialized only when ShowRequestForm invokes it.
                    documentSource.CmrTypeFormRequest += (source, eventArgs) =>
                        ShowRequestForm(() =>
                        {
                            CmrTypePickUiModelForm form = new CmrTypePickUiModelForm();
                            form.Initialize(UiSystem.Instance.Factory, eventArgs.DataSource as Fendezo.Muitine.Core.Orm.OrmEntityRow);
                            return form;
                        }, eventArgs);
                }

                documentSource.ChooseHomeCompanyFormRequest += (eventArgs) =>
                    ShowRequestForm(() =>
                    {
                        // The descriptor factory lets the picker build an edit descriptor from the
                        // arguments it receives.
                        OrgaListPickerUiModeForm<orgalie> form = new OrgaListPickerUiModeForm<orgalie>(
                            (args) => new OrgalieEditUiModelDescriptor(args));
                        form.Initialize(UiSystem.Instance.Factory, eventArgs);
                        return form;
                    }, eventArgs);

                documentSource.ChooseForeignCompanyFormRequest += (eventArgs) =>
                    ShowRequestForm(() =>
                {
                    OrgaListPickerUiModeForm<orgauzs> form = new OrgaListPickerUiModeForm<orgauzs>(
                        (args) => new OrgauzsEditUiModelDescriptor(args));
                    form.Initialize(UiSystem.Instance.Factory, eventArgs);
                    return form;
                }, eventArgs);

                // The isL2 flag from the event goes unchanged into the form constructor.
                documentSource.SendRecListFormRequest += (source, eventArgs, isL2) =>
                    ShowRequestForm(() =>
                    {
                        SenderReceiverListUiModelForm form = new SenderReceiverListUiModelForm(eventArgs, isL2);
                        form.Initialize(UiSystem.Instance.Factory);
                        return form;
                    }, eventArgs);

                documentSource.PresentGoodsListFormRequest += (source, eventArgs) =>
                    ShowRequestForm(() =>
                        {
                            PresentGoodsListUiModelForm form = new PresentGoodsListUiModelForm(eventArgs);
                            form.Initialize(UiSystem.Instance.Factory, eventArgs.DataSource);
                            return form;
                        }, eventArgs);


                documentSource.PresentCmrGoodsListFormRequest += (source, eventArgs) =>
                    ShowRequestForm(() =>
                        {
                            PresentCmrGoodsListUiModelForm form = new PresentCmrGoodsListUiModelForm(eventArgs);
                            form.Initialize(UiSystem.Instance.Factory);
                            return form;
                        }, eventArgs);

                documentSource.ExecuteDataTaskRequest += RunDataTaskForm;

                documentSource.ShowWarningRequest += ShowWarning;
                documentSource.ShowQuestionWarningRequest += ShowQuestionWarning;
                documentSource.ShowExceptionRequest += ShowException;

                // Validation mode is switched on only after every handler above is attached.
                if (documentSource != null)
                    documentSource.IsValidationMode = true;

            }
            catch (Exception x)
            {
                UiExceptionBox.Show(x, null);
                documentSource = null;
            }
        }

        /// <summary>
        /// Forwards the document's data task to UiSystem with true as the second argument.
        /// </summary>
        protected void RunDataTaskForm(DataTaskEventArgs eventArgs)
        {
            UiSystem.RunDataTaskForm(eventArgs, true);
        }

        public CmrPackageManagerUiDispatcherItem()
            : base()
        {
        }

        public CmrPackageManagerUiDispatcherItem(Fendezo.Muitine.Core.Document.dok_pak managerItem, PackageManagerUiDispatcher uiDispatcher)
            : base(managerItem, uiDispatcher)
        {
        }

        /// <summary>
        /// Falls back to the localized "CMRVaztarastis" text when there is no data source or it is
        /// not a CmrDocument. For example, a header Spec_kodas of 123 gives "CMR - 123".
        /// </summary>
        public override string Caption
        {
            get
            {
                string result = Klevas.Lang.GetString("CMRVaztarastis");
                if (DataSource != null)
                {
                    CmrDocument cmrDoc = DataSource as CmrDocument;
                    if (cmrDoc != null)
                    {
                        result = string.Format("CMR - {0}", cmrDoc.Header.Spec_kodas.Value);
                    }
                }

                return result;
            }
        }

        public CmrDocumentUiModelForm CmrDocumentForm
        {
            get { return cmrDocumentForm; }
            set { cmrDocumentForm = value; }
        }

        /// <summary>
        /// Each call replaces the stored reference, and that same instance is what OnFormShown
        /// checks through CmrDocumentForm.
        /// </summary>
        public override void DefineDocumentForms()
        {
            cmrDocumentForm = new CmrDocumentUiModelForm(this);
            AddDocumentForm(cmrDocumentForm);
        }

        public override void OnFormShown()
        {
            base.OnFormShown();

            if (CmrDocumentForm == null || CmrDocumentForm.Document == null)
            {
                // Closing is queued through UiSystem.StartNew rather than done directly inside the
                // shown handler.
                UiSystem.StartNew(() => UiDispatcher.MainForm.Close());
            }
        }
    }
}
