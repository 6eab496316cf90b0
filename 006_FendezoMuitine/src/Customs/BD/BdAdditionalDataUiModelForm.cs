/*
 * Hosts the additional-data view as a property-style edit form. The base form receives a lambda
 * that builds BdAdditionalDataUiModelDescriptor for the controller, and GetController creates that
 * controller from the entity row. After loading, the controller supplies the form caption, and
 * later document state changes refresh the controls through ControlsDispatcher.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.Bd
{
	public class BdAdditionalDataUiModelForm : MuitineEditForm
	{
		public BdAdditionalDataUiModelForm() : base(controller => new BdAdditionalDataUiModelDescriptor(controller as BdAdditionalDataUiModelController))
		{
			UiFormStyle = UiFormStyle.Property;
		}

		protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
		{
			var l_dataSource = dataSource as NctsMdasData;
			// Edit mode is on only when Bd.CanSave is true. A row that is not NctsMdasData, or
			// that has no Bd, gives a read-only controller.
			var controller = new BdAdditionalDataUiModelController(factory, l_dataSource) { IsEditMode = l_dataSource?.Bd?.CanSave == true };
			return controller;
		}

		public override void SetStyle(IUiForm form)
		{
			base.SetStyle(form);
		}

		public override void OnAfterFormLoad()
		{
			base.OnAfterFormLoad();

			var controller = Controller as BdAdditionalDataUiModelController;
			UiForm.Text = controller.GetFormCaption();

			// The handler is subscribed before the first Update(true), so later state changes
			// refresh with Update(false). It is attached again each time this method runs.
			controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);
			ControlsDispatcher.Update(true);
		}
	}
}
