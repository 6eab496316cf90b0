/*
 * Login dialog that ties an AppllicationLoginUiModelController to a MuitineConnectionData row and
 * builds its layout through ApplicationLoginUiModelDescriptor. Initialize creates the controller
 * in edit mode. GetDataDescriptor then switches the row to application validation, fills in the
 * saved user and clears the password before the descriptor is built. The form cancels itself when
 * the licence is removed from the controller, or after too many failed accepts.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Orm;
using System;
using System.Threading.Tasks;

namespace Fendezo.Klevas.Core.Login
{
	public class ApplicationLoginUiModelForm : UiModelSimpleEditForm
	{
		public ApplicationLoginUiModelForm() : base()
		{
			Text = Lang.GetString("VartotojoPrijungimas");
			UiFormStyle = UiFormStyle.FlatBorderDialog;

			UseAcceptButtonOnEnter = true;
			ShowInTaskbar = true;
		}

		protected override async Task AcceptAction(AcceptEventArgs args)
		{
			// The row is read before the base accept runs, so the attempt counter can be raised on
			// it afterwards.
			var connectionData = (MuitineConnectionData)((AppllicationLoginUiModelController)Controller).OrmDataRow;
			await base.AcceptAction(args);

			connectionData.ConnectionAttempts++;

			// The counter grows on every accept, successful or not. A failed accept cancels the
			// form once the count reaches 3, with IsChanged cleared first, as the licence-deletion
			// handler also does.
			if (!IsAcceptActionSuccess && connectionData.ConnectionAttempts > 2)
			{
				// NOTE: ConnectionAttempts jau per daug, naikinam programa
				IsChanged = false;
				OnCancelClick(this, new EventArgs());
			}
		}

		protected override int AcceptChangesWarnBox()
		{
			// Answers with the fixed value 2 on every call.
			return 2;
		}

		public void Initialize(Factory factory, MuitineConnectionData dataSource)
		{
			var controller = new AppllicationLoginUiModelController(factory, dataSource);
			controller.IsEditMode = true;
			controller.IsDatabaseRowEditMode = true;
			controller.LicenceDeleted += (sender, e) =>
			{
				IsChanged = false;
				OnCancelClick(this, new EventArgs());
			};

			Initialize(controller, false);
		}
		
		protected override IUiModelDescriptor GetDataDescriptor()
		{
			var dataSource = (MuitineConnectionData)((AppllicationLoginUiModelController)Controller).OrmDataRow;

			dataSource.ValidateMode = ConnectionValidateMode.Application;
			dataSource.ApplicationUser = dataSource.SavedUser;
			dataSource.ApplicationPassword = "";

			var output = new ApplicationLoginUiModelDescriptor((AppllicationLoginUiModelController)Controller);
			output.Initialize(Factory);
			return output;
		}


		protected override IUiContainer GetCommandsContainer()
		{
			IUiContainer output = base.GetCommandsContainer();

			if (AcceptButton!=null)
				AcceptButton.Text = Lang.GetString("Testi");

			return output;
		}
	
	
		public override void OnAfterFormLoad()
		{
			base.OnAfterFormLoad();
			var connectionData = (MuitineConnectionData)((AppllicationLoginUiModelController)Controller).OrmDataRow;
			// Focus is posted with BeginInvoke, so it runs later on the UI thread. An empty or
			// whitespace user code focuses the user box, otherwise the password box gets focus.
			UiForm.BeginInvoke(new Action(()=>{
				AppllicationLoginUiModelController controller = ((AppllicationLoginUiModelController)Controller);
				// NOTE: atidaromas vartotojo kodo laukas arba slaptažodžio laukas
				if (string.IsNullOrWhiteSpace(connectionData.ApplicationUser))
					controller.ApplicationUserTextBox.Control.Focus();
				else
					controller.ApplicationPasswordTextBox.Control.Focus();
			}));
		}
	}
}
