/*
 * Lays out the login dialog from the controller's controls. An optional server row comes first,
 * then a simple group holding the user code box, a line break and the password box.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application.Registration;
using Fendezo.Muitine.Core.Orm;
using System;

namespace Fendezo.Klevas.Core.Login
{
	public class ApplicationLoginUiModelDescriptor : UiModelDescriptor<AppllicationLoginUiModelController>
	{
		public ApplicationLoginUiModelDescriptor(AppllicationLoginUiModelController controller) : base(controller)
		{
		}
		public ApplicationLoginUiModelDescriptor() : base()
		{
		}
		
		protected override void InitializeComponents()
		{
            // For any licence type other than these two online types, the server text and the
            // settings button are not added, so only the user and password fields appear.
            if (Utilities.Utilities.InList(MuitineApplication.Environment.LicenceManager.LicenceType, LicenceTypes.MuitineOnlineUser, LicenceTypes.MuitineOnlineUserCatering))
            {
                Add(controller.ServerInfoTextBox.Control, false)
    						.Add(controller.EditServerSettingsButton, false)
    						.Add(new UiModelNextLine(), false);
            }

            Add(new UiModelGroupSimple(), false);
			Add(controller.ApplicationUserTextBox, false)
						.Add(new UiModelNextLine(), false);
			Add(controller.ApplicationPasswordTextBox, false);
		}
	
	}
}
