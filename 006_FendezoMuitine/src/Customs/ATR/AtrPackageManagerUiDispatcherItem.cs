/*
 * Connects an ATR document to the package manager UI. DefineDocumentForms creates the single
 * document form, which the Eur1DocumentForm property exposes. When a document is attached, its
 * request events are routed to UI handlers: picking a home or foreign organisation, running a data
 * task, and showing warnings, questions and exceptions. After the handlers are subscribed, the
 * document is switched to validation mode.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Fendezo.Muitine.Customs.ATR
{
    public class AtrPackageManagerUiDispatcherItem : PackageManagerUiDispacherItem
    {
        AtrDocumentUiModelForm atrDocumentForm;

        public AtrPackageManagerUiDispatcherItem() : base() { }

        public AtrPackageManagerUiDispatcherItem(dok_pak managerItem, PackageManagerUiDispatcher uiDispatcher) : base(managerItem, uiDispatcher) { }

        public override string Caption
        {
            get
            {
                string caption = "ATR";
                // Falls back to plain "ATR" when the data source is not an AtrDocument; otherwise
                // the header id is appended, e.g. an id of 5 gives "ATR - 5".
                if (DataSource is AtrDocument document)
                    caption = $"ATR - {document.Header.Atr_id.Value}";

                return caption;
            }
        }

        public AtrDocumentUiModelForm Eur1DocumentForm { get => atrDocumentForm; set => atrDocumentForm = value; }

        public override void DefineDocumentForms()
        {
            atrDocumentForm = new AtrDocumentUiModelForm(this);
            AddDocumentForm(atrDocumentForm);
        }

        public override void AttachDocumentEvents(MuitineDocumentHead sender)
        {
            base.AttachDocumentEvents(sender);

            // The `as` cast yields null for a sender of another type, so the first subscription
            // below throws and the catch reports it in an exception box.
            AtrDocument retVal = sender as AtrDocument;
            try
            {
                // Each picker is built lazily inside the factory passed to ShowRequestForm. Home
                // companies use orgalie records and foreign ones use orgauzs, each with its own
                // edit descriptor.
                retVal.ChooseHomeCompanyFormRequest += (eventArgs) => ShowRequestForm(() =>
                {
                    OrgaListPickerUiModeForm<orgalie> om = new OrgaListPickerUiModeForm<orgalie>(args => new OrgalieEditUiModelDescriptor(args));
                    om.Initialize(UiSystem.Instance.Factory, eventArgs);
                    return om;
                }, eventArgs);

                retVal.ChooseForeignCompanyFormRequest += (eventArgs) => ShowRequestForm(() =>
                {
                    OrgaListPickerUiModeForm<orgauzs> om = new OrgaListPickerUiModeForm<orgauzs>(args => new OrgauzsEditUiModelDescriptor(args));
                    om.Initialize(UiSystem.Instance.Factory, eventArgs);
                    return om;
                }, eventArgs);

                retVal.ExecuteDataTaskRequest += RunDataTaskForm;
                retVal.ShowWarningRequest += ShowWarning;
                retVal.ShowQuestionWarningRequest += ShowQuestionWarning;
                retVal.ShowExceptionRequest += ShowException;

                // Reached only after every subscription succeeds; if any throws, validation mode
                // stays unchanged.
                retVal.IsValidationMode = true;
            }
            catch (Exception exc)
            {
                UiExceptionBox.Show(exc, null);
                retVal = null;
            }
        }

        /// <summary>
        /// Adapts the event's one-argument handler to the static UiSystem runner.
        /// </summary>
        protected void RunDataTaskForm(DataTaskEventArgs eventArgs)
        {
            UiSystem.RunDataTaskForm(eventArgs, true);
        }
    }
}
