/*
 * Connects a TIR carnet document to the package manager UI. It registers an editor form and a
 * print home page form, and builds a caption from the carnet id. It also subscribes to the
 * document's request events, so the document can open pickers, data task forms, warnings and
 * exception dialogs. DefineDocumentForms has to run before TirHomePageForm is read, because that
 * property dereferences the stored home page button. If attaching the handlers fails, the
 * exception is shown in a dialog.
 */
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Document;
using System;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Basic.UserDB;

namespace Fendezo.Muitine.Customs.Tir
{

    public class TirPackageManagerUiDispatcherItem : PackageManagerUiDispacherItem
    {
        private TirDocumentUiModelForm tirDocumentForm;

        PackegeManagerDispatcherItemButton tirHomePage;

        public TirPackageManagerUiDispatcherItem()
            : base()
        { }

        public TirPackageManagerUiDispatcherItem(dok_pak managerItem, PackageManagerUiDispatcher uiDispatcher)
            : base(managerItem, uiDispatcher)
        {
        }

        public override string Caption
        {
            get
            {
                // Falls back to "Carnet TIR" when there is no data source or it is not a
                // TirDocument. For example, a TirDocument whose header Tir_id is 123 yields "TIR -
                // 123".
                string tag = "Carnet TIR";
                if (DataSource != null)
                {
                    TirDocument tir = DataSource as TirDocument;
                    if (tir != null)
                    {
                        tag = string.Format("TIR - {0}", tir.Header.Tir_id.Value);
                    }
                }
                return tag;
            }
        }

        public TirDocumentUiModelForm TirDocumentForm
        {
            get { return tirDocumentForm; }
            set { tirDocumentForm = value; }
        }

        public TirPrintHomePageUiModelForm TirHomePageForm
        {
            get { return tirHomePage.Form as TirPrintHomePageUiModelForm; }
        }


        public override void DefineDocumentForms()
        {
            tirDocumentForm = new TirDocumentUiModelForm(this);
            base.AddDocumentForm(tirDocumentForm);
            // AddDocumentForm returns the button for the added form, and it is kept so that
            // TirHomePageForm can reach the form through its Form property.
            tirHomePage = base.AddDocumentForm(new TirPrintHomePageUiModelForm(this));
        }


        public override void AttachDocumentEvents(MuitineDocumentHead sender)
        {
            base.AttachDocumentEvents(sender);
            // If the sender is not a TirDocument, document is null, the first subscription throws,
            // and control goes to the catch block.
            TirDocument document = sender as TirDocument;
            try
            {
                // The template picker handler is attached only when the customs module setting
                // TIR_AskTemplate is true.
                if ((bool)MuitineApplication.Environment.CustomsModule.TIR_AskTemplate)
                    document.TirTypeFormRequest += (TirDocument source, DataSourceEventArgs eventArgs) => {
                        // ShowRequestForm receives a factory lambda, so the picker is built only
                        // when the document raises the request. It is initialized with the event's
                        // data source as an ORM row.
                        ShowRequestForm(() =>
                        {
                            TirTypePickerUiModelForm form = new TirTypePickerUiModelForm();
                            form.Initialize(Fendezo.Klevas.Core.Application.UiSystem.Instance.Factory, eventArgs.DataSource as OrmEntityRow);
                            return form;
                        }, eventArgs);
                    };
                document.ChooseHomeCompanyFormRequest += (DataSourceEventArgs eventArgs) => {
                    ShowRequestForm(() =>
                    {
                        // Home companies are picked from orgalie rows with their edit descriptor,
                        // and foreign companies below use orgauzs rows the same way.
                        OrgaListPickerUiModeForm<orgalie> form = new Basic.UserDB.OrgaListPickerUiModeForm<orgalie>((args) => new OrgalieEditUiModelDescriptor(args));
                        form.Initialize(UiSystem.Instance.Factory, eventArgs);
                        return form;
                    }, eventArgs);
                };
                document.ChooseForeignCompanyFormRequest += (DataSourceEventArgs eventArgs) => {
                    ShowRequestForm(() =>
                    {
                        OrgaListPickerUiModeForm<orgauzs> form = new Basic.UserDB.OrgaListPickerUiModeForm<orgauzs>((args) => new OrgauzsEditUiModelDescriptor(args));
                        form.Initialize(UiSystem.Instance.Factory, eventArgs);
                        return form;
                    }, eventArgs);
                };
                document.ExecuteDataTaskRequest += new Action<DataTaskEventArgs>(this.RunDataTaskForm);
                // Warnings, questions and exceptions go to the shared static dialogs of the base
                // dispatcher item.
                document.ShowWarningRequest += PackageManagerUiDispacherItem.ShowWarning;
                document.ShowQuestionWarningRequest += PackageManagerUiDispacherItem.ShowQuestionWarning;
                document.ShowExceptionRequest += PackageManagerUiDispacherItem.ShowException;
                // Validation mode is turned on only after every handler is attached, so it stays
                // unchanged if the wiring throws.
                document.IsValidationMode = true;
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex, null);
                document = null;
            }
        }

        protected void RunDataTaskForm(DataTaskEventArgs eventArgs)
        {
            UiSystem.RunDataTaskForm(eventArgs, true);
        }
    }
}
