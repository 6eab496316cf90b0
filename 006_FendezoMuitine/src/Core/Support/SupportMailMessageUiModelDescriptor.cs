using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.Support
{
    /// <summary>
    /// The support mail: the writer's name, address and phone, then the subject, the text and the
    /// attached files, one a line.
    /// </summary>
    public class SupportMailMessageUiModelDescriptor : UiModelDescriptor<SupportMailMessageUiModelController>
    {
        public SupportMailMessageUiModelDescriptor(SupportMailMessageUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            Add(controller.UserNameTextBox).Add(new UiModelNextLine());
            Add(controller.UserMailTextBox).Add(new UiModelNextLine());
            Add(controller.UserPhoneTextBox).Add(new UiModelNextLine());
            Add(controller.SubjectTextBox).Add(new UiModelNextLine());
            Add(controller.BodyTextBox).Add(new UiModelNextLine());
            Add(controller.AttachmentsViewBox);
        }
    }
}
