/*
 * Serves as the package-manager UI item for EUR.1 documents. It builds the tab caption from the
 * bound document's EUR.1 id, creates and registers the EUR.1 and EUR.2a document forms, and routes
 * document requests to UI handlers. The routed requests are company pickers, data tasks, warnings,
 * questions and exceptions. AttachDocumentEvents receives a document head from the base
 * dispatcher, runs the base wiring first, then subscribes the EUR.1-specific handlers and switches
 * the document into validation mode.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.EUR1;
using Fendezo.Muitine.Customs.Eur1.Eur12a;
using System;

namespace Fendezo.Muitine.Customs.Eur1
{
    // ================================================================================================
    // Tipinis dokumento paketo tvarkymas
    // ================================================================================================
    public class Eur1PackageManagerUiDispatcherItem:PackageManagerUiDispacherItem
    {
      
        /// <summary>
        /// Backing field for Eur1DocumentForm, filled in DefineDocumentForms; eur2aDocumentForm
        /// below works the same way for the EUR.2a form.
        /// </summary>
        Eur1DocumentUiModelForm eurDocumentForm;
        Eur2aDocumentUiModelForm eur2aDocumentForm;

        // --------------------------------------------------------------------------------------------
        // konstruktoriai
        // --------------------------------------------------------------------------------------------
        #region pastovus

        public Eur1PackageManagerUiDispatcherItem() { }
        public Eur1PackageManagerUiDispatcherItem(dok_pak managerItem, PackageManagerUiDispatcher uiDispatcher) :base(managerItem,uiDispatcher)
        {
            
        }
        #endregion

        // --------------------------------------------------------------------------------------------
        // Metodai
        // --------------------------------------------------------------------------------------------
        #region public

        public override string Caption
           {
                get
                {
                    // Caption stays the bare "EUR.1" when there is no data source or the data
                    // source is not an Eur1Document.
                    string result = "EUR.1";
                    
                    if (DataSource != null)
                    {
                        // The as-cast gives null for any other document type, so the caption falls
                        // back to the default instead of throwing; an Eur1_id value of 123 yields
                        // "EUR.1 - 123".
                        Eur1Document document = DataSource as Eur1Document;

                        if (document != null)
                             result = string.Format("EUR.1 - {0}", document.Header.Eur1_id.Value);
                    }
                    return result;
                }
            }

        public Eur1DocumentUiModelForm Eur1DocumentForm { get => eurDocumentForm; set => eurDocumentForm = value; }
        public Fendezo.Muitine.Customs.Eur1.Eur12a.Eur2aDocumentUiModelForm Eur2aDocumentForm { get => eur2aDocumentForm; set => eur2aDocumentForm = value; }

        // --------------------------------------------------------------------------------------------
        // Sukuriam dokumentu formas
        // --------------------------------------------------------------------------------------------
        public override void DefineDocumentForms()
        {
            // Each form is built with this item as its owner and then passed to AddDocumentForm,
            // with the EUR.1 form added before the EUR.2a form.
            Eur1DocumentForm = new Eur1DocumentUiModelForm(this);
            AddDocumentForm(Eur1DocumentForm);

            Eur2aDocumentForm = new Eur2aDocumentUiModelForm(this);
            AddDocumentForm(Eur2aDocumentForm);
        }
        // --------------------------------------------------------------------------------------------
        // Pririsam veiksmus, skirtus DataBinding
        // --------------------------------------------------------------------------------------------
        public override void AttachDocumentEvents(MuitineDocumentHead sender)
        {
            // Base subscriptions are attached before the EUR.1-specific ones below.
            base.AttachDocumentEvents(sender);

            Eur1Document document = sender as Eur1Document;

            try
            {
                // When the document asks for a home company, a picker over orgalie records is
                // shown, with an edit descriptor supplied per controller. ShowRequestForm gets a
                // factory delegate, so the picker is only built when the request is actually
                // shown. The same eventArgs is used both to initialize the picker and for the
                // request.
                document.ChooseHomeCompanyFormRequest += delegate (DataSourceEventArgs eventArgs)
                {
                    ShowRequestForm(delegate
                    {
                        OrgaListPickerUiModeForm<orgalie> dfm = new OrgaListPickerUiModeForm<orgalie>(delegate (IUiModelController controller) { return new OrgalieEditUiModelDescriptor(controller); });
                        dfm.Initialize(UiSystem.Instance.Factory, eventArgs);
                        
                        return dfm;
                    },
                    eventArgs);
                };
                // Same flow as the home-company request, but the picker lists orgauzs records and
                // edits them through OrgauzsEditUiModelDescriptor.
                document.ChooseForeignCompanyFormRequest += delegate (DataSourceEventArgs eventArgs)
                {
                    ShowRequestForm(delegate
                    {
                        OrgaListPickerUiModeForm<orgauzs> dfm = new OrgaListPickerUiModeForm<orgauzs>(
                            delegate (IUiModelController controller) { return new OrgauzsEditUiModelDescriptor(controller); });
                        
                        dfm.Initialize(UiSystem.Instance.Factory, eventArgs);
                        return dfm;
                    },
                    eventArgs);
                };
                
                // Data-task requests go to RunDataTaskForm below; the warning, question and
                // exception requests use handlers from the base class, and validation mode is
                // switched on after all subscriptions.
                document.ExecuteDataTaskRequest += RunDataTaskForm;
                document.ShowWarningRequest += ShowWarning;
                document.ShowQuestionWarningRequest += ShowQuestionWarning;
                document.ShowExceptionRequest += ShowException;

                // Nustatom validavimo rezima
                document.IsValidationMode = true;
            }
            catch (Exception ex)
            {
                // Any exception during wiring is shown to the user and swallowed. Handlers
                // subscribed before the failure stay attached, and validation mode may not have
                // been set.
                UiExceptionBox.Show(ex, null);
                document = null;
                return;
            }

        }
        #endregion



        // ============================================================================================
        // PROTECTED
        // ============================================================================================
        #region protected
        // --------------------------------------------------------------------------------------------
        // Duomenu uzduoties uzklausos metu paleidziam uzduoties forma
        // --------------------------------------------------------------------------------------------
        protected void RunDataTaskForm(DataTaskEventArgs eventArgs)
        {
            // Forwards the request's event arguments straight to UiSystem, passing true as the
            // second argument.
            UiSystem.RunDataTaskForm(eventArgs, true);
        }
        #endregion


    }
}
