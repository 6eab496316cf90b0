using System;
using System.Threading.Tasks;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;

namespace Fendezo.Muitine.Core.Support
{
    /// <summary>
    /// Dialog that edits a support mail and sends it on accept. Without a descriptor getter the
    /// form's own descriptor is shown.
    /// </summary>
    public class SupportMailMessageUiModelForm : MuitineEditForm
    {
        private readonly Func<IUiModelController, IUiModelDescriptor> descriptorGetter;

        public SupportMailMessageUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter) : base(descriptorGetter)
        {
            this.descriptorGetter = descriptorGetter;
            Text = Lang.GetString("SiustiIFendezo");
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            return new SupportMailMessageUiModelController(factory, dataSource) { IsEditMode = true, IsDatabaseRowEditMode = false };
        }

        protected override IUiModelDescriptor GetDataDescriptor()
        {
            if (descriptorGetter != null)
                return base.GetDataDescriptor();
            var descriptor = new SupportMailMessageUiModelDescriptor(Controller as SupportMailMessageUiModelController);
            descriptor.Initialize(Factory);
            return descriptor;
        }

        protected override IUiContainer GetCommandsContainer()
        {
            var container = base.GetCommandsContainer();
            SaveButton.Text = Lang.GetString("Siusti");
            return container;
        }

        /// <summary>
        /// The typed values are written into the message first; then the mail is sent. A failed
        /// send is shown and the dialog stays open.
        /// </summary>
        protected override async Task AcceptAction()
        {
            await base.AcceptAction();
            if (!IsAcceptActionSuccess)
                return;
            var message = Controller.OrmDataRow as SupportMailMessage;
            try
            {
                await Task.Run(() => message.Send());
            }
            catch (Exception ex)
            {
                IsAcceptActionSuccess = false;
                UiExceptionBox.Show(ex);
            }
        }
    }
}
