using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Shows the text of the supplementary request the answer is made for.
    /// </summary>
    public class SupaUiModelDescriptor : UiModelDescriptor<NewMdasMessagesUiModelController>
    {
        public SupaUiModelDescriptor()
        {
        }

        public SupaUiModelDescriptor(NewMdasMessagesUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            Add(controller.SupTextBox, true);
        }
    }
}
