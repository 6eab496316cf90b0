/*
 * Lays out the send controller's options dialog with only the server and port controls, so the
 * controller's other lazily created controls are never built here.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.BD.Email
{
    public class SendBDOptionsUiModelDescriptor : UiModelDescriptor<SendBDUiModelController>
    {
        public SendBDOptionsUiModelDescriptor(SendBDUiModelController controller) : base(controller)
        {

        }

        public SendBDOptionsUiModelDescriptor()
        {

        }

        #region Methods
        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(controller.EmailServerTextBox, false);

            Add(controller.ServerPortTextBox, false);

        }
        #endregion
    }
}
