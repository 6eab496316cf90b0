/*
 * Simple edit form for one cargo description row: it wraps the row in an edit-mode
 * CargoDescriptionUiModelController and lays it out with a CargoDescriptionUiModelDescriptor
 * initialised from the form's factory.
 */
namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
	using Fendezo.Klevas.Core.Controls;
	using Fendezo.Klevas.Core.Orm;

	public class CargoDescriptionUiModelForm : UiModelSimpleEditForm
	{
		public CargoDescriptionUiModelForm() { }

		protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
		{
			var controller = new CargoDescriptionUiModelController(factory, dataSource as BDTemporaryListItem);
			controller.IsEditMode = true;
			return controller;
		}

		protected override IUiModelDescriptor GetDataDescriptor()
		{
			{
				// The cast yields null if the form's Controller is of another type.
				var descriptor = new CargoDescriptionUiModelDescriptor(this.Controller as CargoDescriptionUiModelController);
				descriptor.Initialize(this.Factory);
				return descriptor;
			}
		}
	}
}
