/*
 * Connects an APS document to the user interface and supplies its caption and form. When a
 * document is attached, each request event the document raises is handled by opening a dialog or
 * form: company pickers, data task forms, warnings, questions, exception boxes and a file chooser.
 * Validation mode is switched on only after every handler is in place. The caption combines a
 * localized title with the document id when one is known, and a single document form is
 * registered.
 */
using System;
using System.Text;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.APS
{
    public class ApsUiDispatcherItem : Fendezo.Muitine.Core.Document.PackageManagerUiDispacherItem
    {
        ApsDocumentUiModelForm apsDocumentForm;

        public ApsUiDispatcherItem()
        {

        }
        public ApsUiDispatcherItem(Fendezo.Muitine.Core.Document.dok_pak managerItem, Fendezo.Muitine.Core.Document.PackageManagerUiDispatcher uiDispatcher) : base(managerItem, uiDispatcher)
        {
        }
        /// <summary>
        /// Base handlers are attached first. Any exception thrown while wiring is shown in an
        /// exception box instead of being passed to the caller, and validation mode is then left
        /// unset.
        /// </summary>
        public override void AttachDocumentEvents(MuitineDocumentHead sender)
        {
            base.AttachDocumentEvents(sender);

            ApsDocument aps = sender as ApsDocument;

            try
            {
                {
                    {
                        // Each picker is built lazily inside ShowRequestForm and initialized with
                        // the same event args it answers.
                        aps.ChooseHomeCompanyFormRequest += (eventArgs) => ShowRequestForm(() =>
                        {
                            OrgaListPickerUiModeForm<orgalie> form = new OrgaListPickerUiModeForm<orgalie>((args) => new OrgalieEditUiModelDescriptor(args));
                            form.Initialize(UiSystem.Instance.Factory, eventArgs);
                            return form;
                        }, eventArgs);
                        aps.ChooseForeignCompanyFormRequest += (eventArgs) => ShowRequestForm(() =>
                        {
                            OrgaListPickerUiModeForm<orgauzs> form = new OrgaListPickerUiModeForm<orgauzs>((args) => new OrgauzsEditUiModelDescriptor(args));
                            form.Initialize(UiSystem.Instance.Factory, eventArgs);
                            return form;
                        }, eventArgs);
                        aps.ExecuteDataTaskRequest += new Action<DataTaskEventArgs>(RunDataTaskForm);
                        aps.ShowWarningRequest += new Action<string, string, UiMessageBoxIcon>(ShowWarning);
                        aps.ShowQuestionWarningRequest += new Action<QuestionEventArgs>(ShowQuestionWarning);
                        aps.ShowExceptionRequest += new Action<Exception>(ShowException);
                        // The dialog is run through UiSystem.Context.Send. Afterwards, Cancel is
                        // false only if the chosen path names an existing file, so a dismissed
                        // dialog counts as cancelled. SearchText is overwritten with the returned
                        // value in every case.
                        aps.ShowFileNameDialogRequest += (dataArgs) =>
                        {
                            UiSystem.Context.Send((state) =>
                            {
                                string imas = UiSystem.Instance.Factory.UserInterface.FilePickers.ShowFileNameDialog(dataArgs.SearchText, null);
                                if (System.IO.File.Exists(imas))
                                    dataArgs.Cancel = false;
                                else
                                    dataArgs.Cancel = true;
                                dataArgs.SearchText = imas;
                            }
                            , null);
                        };
                        // This is set last, so the document enters validation mode only once all
                        // request handlers can respond.
                        aps.IsValidationMode = true;
                    }
                }
            }
            catch (Exception e)
            {
                UiExceptionBox.Show(e, null);
                aps = null;
            }
        }
        protected void RunDataTaskForm(DataTaskEventArgs eventArgs)
        {
            UiSystem.RunDataTaskForm(eventArgs, true);
        }
        public override string Caption
        {
            get
            {
                // If DataSource is not an ApsDocument, or it has no header or a blank id, only the
                // title is shown. For example, an id of "A1" gives "<title> - A1".
                string caption = Lang.GetString("PazymaSaskaita");
                DocumentItem<string> dokId = (DataSource as ApsDocument)?.Header?.DokId;
                if (!String.IsNullOrWhiteSpace(dokId))
                    caption = string.Format("{0} - {1}", Lang.GetString("PazymaSaskaita"), dokId);
                return caption;
            }
        }
        public ApsDocumentUiModelForm ApsDocumentForm { get => apsDocumentForm; set => apsDocumentForm = value; }

        public override void DefineDocumentForms()
        {
            // The new form is not stored in ApsDocumentForm here.
            AddDocumentForm(new ApsDocumentUiModelForm(this));
        }
    }
}
