/*
 * Air waybill entry for the package manager UI. The caption shows the document's air id. One
 * document form is registered and kept in a field. When a document is attached, its company-picker
 * requests are routed to list picker forms and its warning, question and exception requests go to
 * the shared handlers. Validation mode is switched on last, and any exception during this wiring
 * is shown in an exception box.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.UserDB;
using Organizacijos = Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using System;
using System.Data;
using System.Text;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class AirPackageManagerUiDispatcherItem : PackageManagerUiDispacherItem
    {
        /// <summary>
        /// Assigned in DefineDocumentForms and exposed through AirDocumentForm.
        /// </summary>
        private AirDocumentUiModelForm airDocumentForm;

        public AirPackageManagerUiDispatcherItem()
        {
        }

        public AirPackageManagerUiDispatcherItem(dok_pak managerItem, PackageManagerUiDispatcher uiDispatcher) :
            base(managerItem, uiDispatcher)
        {
        }


        public override string Caption
        {
            get
            {
                // Without a data source, or one that is not an AirDocument, the plain localized
                // title is returned; otherwise the header's air id is appended after " - ".
                string str = Lang.GetString("OrlaivioVaztarastis");
                if (DataSource != null)
                {
                    AirDocument item = DataSource as AirDocument;
                    if (item != null)
                    {
                        str = string.Format("{0} - {1}", Lang.GetString("OrlaivioVaztarastis"), item.Header.Air_id.Value);
                    }
                }
                return str;
            }
        }

        public AirDocumentUiModelForm AirDocumentForm { get => airDocumentForm; set => airDocumentForm = value; }

        public override void DefineDocumentForms()
        {
            // The field keeps the same instance that is registered, so AirDocumentForm returns the
            // form actually shown.
            airDocumentForm = new AirDocumentUiModelForm(this);
            AddDocumentForm(airDocumentForm);
        }


        public override void AttachDocumentEvents(BD.MuitineDocumentHead sender)
        {
            // Base wiring runs before the air-specific events are subscribed.
            base.AttachDocumentEvents(sender);
            // For any other document type the cast gives null, so the first subscription throws
            // and the catch below shows the exception.
            AirDocument item = sender as AirDocument;
            try
            {
                // The picker is created only inside the ShowRequestForm callback, listing orgalie
                // records, editing through OrgalieEditUiModelDescriptor and initialized with the
                // request's event args.
                item.ChooseHomeCompanyFormRequest += delegate (Klevas.Core.Controls.DataSourceEventArgs eventArgs)
                {
                    ShowRequestForm(delegate
                    {
                        OrgaListPickerUiModeForm<Organizacijos.orgalie> orgaListPickerUiModeForm = new OrgaListPickerUiModeForm<Organizacijos.orgalie>((IUiModelController args) => new OrgalieEditUiModelDescriptor(args));
                        orgaListPickerUiModeForm.Initialize(Klevas.Core.Application.UiSystem.Instance.Factory, eventArgs);
                        return orgaListPickerUiModeForm;
                    }, eventArgs);
                };
                // Same pattern for foreign companies, using orgauzs records and
                // OrgauzsEditUiModelDescriptor.
                item.ChooseForeignCompanyFormRequest += delegate (Klevas.Core.Controls.DataSourceEventArgs eventArgs)
                {
                    ShowRequestForm(delegate
                    {
                        OrgaListPickerUiModeForm<Organizacijos.orgauzs> orgaListPickerUiModeForm = new OrgaListPickerUiModeForm<Organizacijos.orgauzs>((IUiModelController args) => new OrgauzsEditUiModelDescriptor(args));
                        orgaListPickerUiModeForm.Initialize(Klevas.Core.Application.UiSystem.Instance.Factory, eventArgs);
                        return orgaListPickerUiModeForm;
                    }, eventArgs);
                };
                item.ShowWarningRequest += PackageManagerUiDispacherItem.ShowWarning;
                item.ShowQuestionWarningRequest += PackageManagerUiDispacherItem.ShowQuestionWarning;
                item.ShowExceptionRequest += PackageManagerUiDispacherItem.ShowException;
                ((DocumentGroup)item).IsValidationMode = true;
            }
            catch (Exception ex)
            {
                // The exception is shown and not rethrown; handlers subscribed before the failure
                // stay attached.
                UiExceptionBox.Show(ex);
                item = null;
            }
        }


    }
}
