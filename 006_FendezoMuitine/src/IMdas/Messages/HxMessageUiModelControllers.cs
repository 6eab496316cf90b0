/*
 * Defines the answer-message forms for Hx documents, each extending the shared IMDAS message form
 * with the fields of its own message kind. All of them work through hxController, reading the
 * answer date box, carrier controls, invalidation reason box and attachment lists from it and from
 * its data source. Two of the forms show a document list inside a fixed 600 by 250 container. The
 * requested-documents form also shows the control notification text when the declaration has one.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.Resources;
using System.Drawing;
using System.Text;


namespace Fendezo.Muitine.IMdas.Messages
{
    public class HX11IMDASMessageDescriptor : IMDASMessageFormDescriptor
    {
        public HX11IMDASMessageDescriptor() : base()
        { 
        }

        public HX11IMDASMessageDescriptor(HxDocumentUiModelController controller) : base(controller)
        {
        }

        
        protected override void InitializeComponents()
        {           
            base.InitializeComponents();
            // The date caption and answer date box share a row, and the line break puts any later
            // field on a new row.
            this.Add($"{Lang.GetString("DataLaikas")}:", 1)
                .Add(hxController.AnswerDateDateBox)
               .Add(new UiModelNextLine());
            // The exit carrier EORI field is shown only for arriving documents.
            if (hxController.DataSource.SubKind == CustomsDocumentKind.Arriving) this.Add(Lang.GetString("ExitCarrierEORI") + ":",1)
                    .Add(hxController.CarrierControls.EoriNrTextBox);
        }
    }

    public class HX14IMDASMessageDescriptor : IMDASMessageFormDescriptor
    {
        public HX14IMDASMessageDescriptor() : base()
        {
        }

        public HX14IMDASMessageDescriptor(HxDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add($"{Lang.GetString("DataLaikas")}:", 1)
                .Add(hxController.AnswerDateDateBox);

            Add(new UiModelGroupSimple());

            Add(hxController.InvalidationReasonEditBox);
           
        }
    }

    public class HXATIMDASMessageDescriptor : IMDASMessageFormDescriptor
    {
        public HXATIMDASMessageDescriptor() : base()
        {
        }

        public HXATIMDASMessageDescriptor(HxDocumentUiModelController controller) : base(controller)
        {
            
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(new UiModelGroupCustom(GetAttachmentControl())); 
        }

        /// <summary>
        /// Lists the answer attachments of the data source. AutoHeight and AutoSize are turned off
        /// so that the fixed 600 by 250 size set below is kept.
        /// </summary>
        private IUiControl GetAttachmentControl()
        {

            AttachmentsUiModelListDescriptor attachmentsUiModelListDescriptor = new AttachmentsUiModelListDescriptor(hxController.DataSource, hxController.DataSource.AnswerAttachment);
            attachmentsUiModelListDescriptor.Initialize(Factory);
            attachmentsUiModelListDescriptor.AutoHeight = false;
            var control = attachmentsUiModelListDescriptor.GetControl() as IUiContainer;
            control.AutoSize = false;
            control.Size = new Size(600, 250);
            return control;
        }
    }

    class HXRDIMDASMessageDescriptor : IMDASMessageFormDescriptor
    {
        public HXRDIMDASMessageDescriptor() : base()
        {
        }

        public HXRDIMDASMessageDescriptor(HxDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            AddControlNotification();
            Add(new UiModelGroupCustom(GetAttachmentControl())); 
        }

        /// <summary>
        /// Adds nothing when the declaration carries no control notification. Otherwise it builds
        /// two lines, the notification heading and its text, each starting with a marker string
        /// passed to the multiline label as part of its text. The label is framed between a
        /// separator and a simple group.
        /// </summary>
        private void AddControlNotification()
        {
            var ControlNotification = hxController.DataSource.Declaration.ControlNotification;
            if (ControlNotification == null)
                return;

            StringBuilder text = new StringBuilder();
            string beginLabel = ControlNotification.GetNotificationText();
            text.AppendLine(@"\c\b" + beginLabel);
            text.AppendLine(string.Format(@"\l{0}", ControlNotification.text));

            Add(new UiModelGroupSeparator());

            var MultilineLabel = Factory.UserInterface.TextBoxes.MultilineLabel;
            MultilineLabel.Text = text.ToString();
            MultilineLabel.Resizable = true;
            Add(MultilineLabel);

            Add(new UiModelGroupSimple());
        }

        /// <summary>
        /// Builds the same fixed-size list as the HXAT form, but over the documents the declaration
        /// requests.
        /// </summary>
        private IUiControl GetAttachmentControl()
        {

            RequestedDocumentsUiModelListDescriptor attachmentsUiModelListDescriptor = new RequestedDocumentsUiModelListDescriptor(hxController.DataSource, hxController.DataSource.Declaration.RequestedDocument);
            attachmentsUiModelListDescriptor.Initialize(Factory);
            attachmentsUiModelListDescriptor.AutoHeight = false;
            var control = attachmentsUiModelListDescriptor.GetControl() as IUiContainer;
            control.AutoSize = false;
            control.Size = new Size(600, 250);
            return control;
        }
    }
    
}
