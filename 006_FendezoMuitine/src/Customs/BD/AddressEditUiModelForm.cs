/*
 * Lets the user edit the address of a company row in a pane whose position can follow the control
 * that opened it. The base constructor gets a factory that builds the address descriptor from the
 * controller, and GetController turns the CompanyData row into an edit-mode controller with
 * database-row edit mode off. Initialize must run before SetStyle, because SetStyle reads the
 * stored event arguments to decide between anchoring to their area and centering the form.
 */
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;


namespace Fendezo.Muitine.Customs.Bd
{
	public class AddressEditUiModelForm : MuitineEditForm
	{
		/// <summary>
		/// Set only by Initialize; while it is null, or its area is empty, SetStyle centers the
		/// form.
		/// </summary>
		DataSourceEventArgs eventArgs = null;

		public AddressEditUiModelForm() : base(controller => new AddressUiModelDescriptor(controller as AddressUiModelController))
		{
			UiFormStyle = Klevas.Core.Controls.UiFormStyle.PaneEditor_AutoCloseButton;
		}

		protected override IUiContainer GetCommandsContainer()
		{
			return Factory.UserInterface.Containers.Panel;
		}

		protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
		{
			var controller = new AddressUiModelController(factory, dataSource as BD.Header.CompanyData);
			controller.IsEditMode = true;
			controller.IsDatabaseRowEditMode = false;
			return controller;
		}

		public override void SetStyle(IUiForm form)
		{
			base.SetStyle(form);

			if (eventArgs != null && !eventArgs.Area.IsEmpty)
			{
				// Only the area's location and width are passed on, and the height is set to zero,
				// so a 200×20 area at (10,50) becomes a 200×0 rectangle at (10,50).
				System.Drawing.Rectangle controlRect = new System.Drawing.Rectangle(eventArgs.Area.Location, new System.Drawing.Size(eventArgs.Area.Width, 0));
				form.AdjustLocationByControlRectangle(controlRect);
			}
			else
				AutoCenter = true;
		}

		public override void OnAfterFormLoad()
		{
			base.OnAfterFormLoad();
			// Runs after base loading so the form is resized to the dimensions it reports once its
			// controls exist.
			UiForm.Size = UiForm.GetDimensions();
		}

		public void Initialize(Factory factory, DataSourceEventArgs eventArgs)
		{
			base.Initialize(factory, eventArgs.DataSource);
			// Stored after base initialization, so the controller is already built from
			// eventArgs.DataSource when the positioning data arrives.
			this.eventArgs = eventArgs;
		}
	}
}
