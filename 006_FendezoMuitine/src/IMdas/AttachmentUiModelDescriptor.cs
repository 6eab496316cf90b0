/*
 * Lays out the attachment edit view in edit mode: a "Failas" label row with the attach-file row
 * and the name box, then a simple group with the name box on its own line and the description box
 * below.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.IMdas
{

	public class AttachmentUiModelDescriptor : UiModelDescriptor<AttachmentUiModelController>
	{
		public AttachmentUiModelDescriptor(AttachmentUiModelController controller) : base(controller)
		{
		}

		public AttachmentUiModelDescriptor():base()
		{
		}
        protected override void InitializeComponents()
        {
			base.InitializeComponents();

			controller.IsEditMode = true;

			Add(Lang.GetString("Failas") + ":")
				.Add(controller.AttachFileContainer)
				.Add(controller.NameTextBox)
				.Add(new UiModelNextLine());

				Add(new UiModelGroupSimple());

			Add(controller.NameTextBox).Add(new UiModelNextLine());
			Add(controller.DescriptionTextBox);

        }

	}
}
