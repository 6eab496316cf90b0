/*
 * Connects SMGS documents to the package manager UI: it supplies the caption, builds the two
 * document forms and wires the document's request events to UI dialogs. The dispatcher calls
 * DefineDocumentForms to create and register an SMGS form and an SMGS 2a form, each bound to this
 * item. AttachDocumentEvents subscribes the document's requests for company pickers, data tasks,
 * warnings and exceptions.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Smgs.Smgs2a;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD;
using System;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class SmgsPackageManagerUiDispatcherItem : PackageManagerUiDispacherItem
    {
        /// <summary>
        /// Created and registered by DefineDocumentForms; the property setters can replace the
        /// reference without registering the new form.
        /// </summary>
        private SmgsDocumentUiModelForm smgsDocumentForm;
        private Smgs2aDocumentUiModelForm smgs2aDocumentForm;

        public SmgsPackageManagerUiDispatcherItem()
        {
        }

        public SmgsPackageManagerUiDispatcherItem(dok_pak managerItem, PackageManagerUiDispatcher uiDispatcher)
            : base(managerItem, uiDispatcher)
        {
        }

        public override string Caption
        {
            get
            {
                string value = "SMGS";
                // The id is added only when the data source is an SmgsDocument, e.g. an Smgs_id of
                // 123 gives "SMGS - 123"; any other source, or none, leaves plain "SMGS".
                if (this.DataSource != null)
                {
                    if (this.DataSource is SmgsDocument document)
                    {
                        value = String.Format("SMGS - {0}", document.Header.Smgs_id.Value);
                    }
                }

                return value;
            }
        }

        public SmgsDocumentUiModelForm SmgsDocumentForm
        {
            get
            {
                return this.smgsDocumentForm;
            }

            set
            {
                this.smgsDocumentForm = value;
            }
        }

        public Smgs2aDocumentUiModelForm Smgs2aDocumentForm
        {
            get
            {
                return this.smgs2aDocumentForm;
            }

            set
            {
                this.smgs2aDocumentForm = value;
            }
        }

        /// <summary>
        /// Both forms are created with this item as owner, then registered in order: SMGS first,
        /// SMGS 2a second.
        /// </summary>
        public override void DefineDocumentForms()
        {
            this.smgsDocumentForm = new SmgsDocumentUiModelForm(this);
            this.AddDocumentForm(this.smgsDocumentForm);

            this.smgs2aDocumentForm = new Smgs2aDocumentUiModelForm(this);
            this.AddDocumentForm(this.smgs2aDocumentForm);
        }

        public override void AttachDocumentEvents(MuitineDocumentHead sender)
        {
            // The base subscriptions are made first, outside the try, so an error there is not
            // caught below.
            base.AttachDocumentEvents(sender);

            SmgsDocument document = sender as SmgsDocument;
            try
            {
                // Home company
                document.ChooseHomeCompanyFormRequest += (DataSourceEventArgs eventArgs) => this.ShowRequestForm(() =>
                {
                    var form = new OrgaListPickerUiModeForm<orgalie>(args => new OrgalieEditUiModelDescriptor(args));
                    form.Initialize(UiSystem.Instance.Factory, eventArgs);
                    return form;
                }, eventArgs);

                // Foreign company
                document.ChooseForeignCompanyFormRequest += (DataSourceEventArgs eventArgs) => this.ShowRequestForm(() =>
                {
                    var form = new OrgaListPickerUiModeForm<orgauzs>(args => new OrgauzsEditUiModelDescriptor(args));
                    form.Initialize(UiSystem.Instance.Factory, eventArgs);
                    return form;
                }, eventArgs);

                document.ExecuteDataTaskRequest += RunDataTaskForm;
                document.ShowWarningRequest += PackageManagerUiDispacherItem.ShowWarning;
                document.ShowQuestionWarningRequest += PackageManagerUiDispacherItem.ShowQuestionWarning;
                document.ShowExceptionRequest += PackageManagerUiDispacherItem.ShowException;
                // Reached only if every subscription above succeeded; an exception skips the
                // remaining handlers and is shown in an exception box.
                document.IsValidationMode = true;
            }
            catch (System.Exception ex)
            {
                UiExceptionBox.Show(ex, null);
                document = null;
            }
        }

        /// <summary>
        /// Hands the document's data task to the UI system's task form, always with the flag set to
        /// true.
        /// </summary>
        protected void RunDataTaskForm(DataTaskEventArgs eventArgs)
        {
            UiSystem.RunDataTaskForm(eventArgs, true);
        }
    }
}
