/*
 * Connects an IE07 document head to the package manager UI and keeps its window up to date.
 * AttachDocumentEvents routes the head's requests (edit the header, pick the home company, run
 * data tasks, show warnings, errors and a file dialog) to forms and dialogs on the UI context.
 * DefineDocumentForms builds the preview form and the EMV form. Trader log changes that carry an
 * EMV communicator result trigger a refresh. After showing, the main form closes if the preview
 * has no document.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Mdas.Messages;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Fendezo.Muitine.TraderRegister.IE07
{
    public class IE07UiDispatcherItem
        : PackageManagerUiDispacherItem
    {
        public IE07UiDispatcherItem() : base()
        {
        }

        public IE07UiDispatcherItem(dok_pak managerItem, PackageManagerUiDispatcher uiDispatcher)
                : base(managerItem, uiDispatcher)
        {
            
        }

        public override void AttachDocumentEvents( MuitineDocumentHead sender )
        {
            base.AttachDocumentEvents( sender );
            
            // If sender is not an ie07_1, dtarHead is null, so the first subscription throws; the
            // catch shows that exception and no handlers are attached.
            ie07_1 dtarHead = sender as ie07_1;
            try
            {
                // Each request builds a new edit form, initialised with the data source carried by
                // that request's arguments.
                dtarHead.ChangeHeaderFormRequest += eventArgs => ShowRequestForm( () => 
                        {
                          IE07EditUiModelForm dtarEditUiModelForm = new IE07EditUiModelForm( false );
                          dtarEditUiModelForm.Initialize( Factory, eventArgs.DataSource );
                          return dtarEditUiModelForm;
                        }, eventArgs );
                // EmvForm is read here, so DefineDocumentForms must already have assigned it, or
                // this line throws into the catch.
                dtarHead.ShowEmvFormEvent += EmvForm.ButtonClick;
                dtarHead.ChooseHomeCompanyFormRequest += ( eventArgs ) => ShowRequestForm( () => 
                        {
                          var pickerForm = new Basic.UserDB.OrgaListPickerUiModeForm<Basic.UserDB.Organizacijos.orgalie>(
                                  args => new Basic.UserDB.OrgalieEditUiModelDescriptor( args ) );
                          pickerForm.Initialize( UiSystem.Instance.Factory, eventArgs );
                          return pickerForm;
                        }, eventArgs );
                dtarHead.ExecuteDataTaskRequest += RunDataTaskForm;
                dtarHead.ShowWarningRequest += ShowWarning;
                dtarHead.ShowQuestionWarningRequest += ShowQuestionWarning;
                dtarHead.ShowExceptionRequest += ShowException;
                dtarHead.ShowFileNameDialogRequest += dataArgs => 
                        {
                          // Send runs the dialog synchronously on the UI context, so Cancel and
                          // SearchText are set before the raising code continues.
                          UiSystem.Context.Send( 
                                  state =>
                                  {
                                    string fileName = UiSystem.Instance.Factory.UserInterface.FilePickers.ShowFileNameDialog( dataArgs.SearchText, null );
                                    // File.Exists is false for a null or empty name, so dismissing
                                    // the dialog also sets Cancel; SearchText still receives
                                    // whatever name came back.
                                    if ( !File.Exists( fileName ) )
                                      dataArgs.Cancel = true;
                                    else
                                      dataArgs.Cancel = false;
                                    dataArgs.SearchText = fileName;
                                  }, null );          
                        };
                dtarHead.IsValidationMode = true;
                
            }
            catch ( Exception ex )
            {
                UiExceptionBox.Show( ex, null );
                dtarHead = null;
            }
        }
       
        protected void RunDataTaskForm( DataTaskEventArgs eventArgs) => UiSystem.RunDataTaskForm( eventArgs, true );

        /// <summary>
        /// Pairs with UnregisterEvents, which must remove the same handler from the shared
        /// registrator.
        /// </summary>
        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            MuitineApplication.Environment.DataChangeRegistrator.DataChanged += OnDataChange;
        }
        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            MuitineApplication.Environment.DataChangeRegistrator.DataChanged -= OnDataChange;
        }

        /// <summary>
        /// Only trader log changes whose identity object is an EmvSystemCommunicatorResult lead to
        /// a refresh; other changes and null arguments are ignored.
        /// </summary>
        private async void OnDataChange( DataChangeEventArgs data )
        {
            if ( data == null ) return;
            if ( data.Type != typeof( TraderLog ) ) return;
            EmvSystemCommunicatorResult communicatorResult = data.IdentityObject as EmvSystemCommunicatorResult;
            if ( communicatorResult == null ) return;
            // Post queues Refresh on the UI context without waiting, so the handler returns before
            // the refresh runs.
            UiSystem.Context.Post( (sender) => Refresh(), null );
            await Task.CompletedTask;
        }
        public override string Caption
        {
          // With cmrn " 24LT " the caption becomes the localized text followed by " - 24LT"; a
          // null, empty or blank cmrn leaves only the localized text.
          get
          {
            string captionSuffix = Lang.GetString( "AtvykimoPranesimas" );
            string num = ( DataSource as ie07_1 )?.cmrn?.Trim();
            if ( !string.IsNullOrWhiteSpace( num ) )
              captionSuffix = $"{Lang.GetString( "AtvykimoPranesimas" )} - {num}";
            return captionSuffix;
          }
        }
        
        public IE07PreviewUiModelForm Ie07Form { get; private set; }
        public PackegeManagerDispatcherItemButton EmvForm{get; private set;}

        /// <summary>
        /// The preview form is added first, then the EMV form; AddDocumentForm returns the button
        /// stored in EmvForm.
        /// </summary>
        public override void DefineDocumentForms()
        {
            Ie07Form = GetDtarHeadPeviewUiModelForm();
            AddDocumentForm( Ie07Form );
            EmvForm = AddDocumentForm( new EmvDocumentUiModelForm( this ) );
        }
        private IE07PreviewUiModelForm GetDtarHeadPeviewUiModelForm()
        {
          IE07PreviewUiModelForm dtarPreviewUiModelForm = new IE07PreviewUiModelForm(this);
          dtarPreviewUiModelForm.Initialize( Factory );
          return dtarPreviewUiModelForm;
      }

      public override void OnFormShown()
      {
        base.OnFormShown();
        // A missing preview form or a preview without a document makes StartNew run the main
        // form's Close call.
        if (Ie07Form?.Document == null)
        {
          UiSystem.StartNew(() => this.UiDispatcher.MainForm.Close());
        }
      }
    }
}
