/*
 * Controller for one RequestedDocumentGroup: it wraps the group's MainAnswerAttachment in a nested
 * AttachmentUiModelController and adds a lazily built edit box for the no-delivery reason. That
 * box is disabled while the main answer attachment holds a file and enabled otherwise, checked on
 * each UpdateScreenElements and after every attach.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.IMdas.Hx;
using System;

namespace Fendezo.Muitine.IMdas
{

	public class RequestedDocumentUiModelController : MuitineUiModelController<RequestedDocumentGroup>
	{
		

		public RequestedDocumentUiModelController(Factory factory, RequestedDocumentGroup dataSource):base(factory, dataSource)
		{

		}

		public RequestedDocumentUiModelController()
		{

		}

		public AttachmentUiModelController AttachmentController { get; private set; }

		private Lazy<IUiBindableControl> noDeliveryReasonEditBox;

		public IUiBindableControl NoDeliveryReasonEditBox { get => noDeliveryReasonEditBox.Value; }

        public AttachFileUserControl AttachFileModel { get; private set; }

        protected override void InitializeControls()
        {
			base.InitializeControls();

			AttachmentController = new AttachmentUiModelController(Factory, dataSource.MainAnswerAttachment);
			// Reading the container runs its Lazy factory, which creates AttachFileModel; without
			// this read the next line would find it null.
			var container = AttachmentController.AttachFileContainer;
			AttachmentController.AttachFileModel.FileAttached += () => UpdateScreenElements();

			noDeliveryReasonEditBox = new Lazy<IUiBindableControl>(() =>
			{
				var ret = GetDocumentEditBox(dataSource.noDeliveryReason);
				ret.Caption = Lang.GetString("Aprasymas");

				ret.Size = new System.Drawing.Size(600, 42);

				return ret;
			});
		}

        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();

			// A null data source or attachment counts as no file, so the box stays enabled.
			if (dataSource?.MainAnswerAttachment?.IsFileAttached ?? false)
				NoDeliveryReasonEditBox.Enabled = false;
			else
				NoDeliveryReasonEditBox.Enabled = true;

        }
    }
}
