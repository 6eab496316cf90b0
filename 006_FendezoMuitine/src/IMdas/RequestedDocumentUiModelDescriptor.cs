/*
 * Lays out the requested-document edit view: a heading with the document's type, reference number
 * and description, then the attachment section with the nested controller's file row, name and
 * description, then the no-delivery-reason box under its own separator.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.IMdas
{
	public class RequestedDocumentUiModelDescriptor : UiModelDescriptor<RequestedDocumentUiModelController>
	{
		public RequestedDocumentUiModelDescriptor(RequestedDocumentUiModelController controller) : base(controller)
		{
		}

		public RequestedDocumentUiModelDescriptor():base()
		{
		}
        protected override void InitializeComponents()
        {
			base.InitializeComponents();
			controller.IsEditMode = true;

			// Each part is read null-safely, so a missing data source leaves empty gaps between
			// the dashes instead of throwing.
			Add($"{Lang.GetString("Dokumentas")}: {controller?.DataSource?.type} - {controller?.DataSource?.referenceNumber} - {controller?.DataSource?.description}");
			Add(new UiModelGroupSeparator("PateikiamasPriedas"));

			Add(Lang.GetString("Failas") + ":")
				.Add(controller.AttachmentController.AttachFileContainer)
				.Add(new UiModelNextLine());

			Add(new UiModelGroupSimple());
			Add(controller.AttachmentController.NameTextBox).Add(new UiModelNextLine());
			Add(controller.AttachmentController.DescriptionTextBox);

			Add(new UiModelGroupSeparator("NepateikimoPriezatis"));

			Add(controller.NoDeliveryReasonEditBox);

		}

	}
}
