using System;
using System.Threading.Tasks;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// A message to MDAS filled from a document (NewMdas), edited on a form of its own descriptor.
    /// </summary>
    public abstract class NewMdasMessageUiModelForm : MuitineEditForm
    {
        private readonly NewMdas document;

        protected NewMdasMessageUiModelForm(NewMdas document, Func<NewMdasMessagesUiModelController, IUiModelDescriptor> descriptorGetter)
            : base(controller => descriptorGetter(controller as NewMdasMessagesUiModelController))
        {
            this.document = document;
        }

        public override void Initialize(Factory factory)
        {
            Initialize(factory, document);
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            return new NewMdasMessagesUiModelController(factory, dataSource) { IsEditMode = true };
        }

        /// <summary>
        /// The accepted message is sent through the EMV gateway, as the IMDAS message forms send theirs;
        /// a refused one keeps the window open.
        /// </summary>
        protected override async Task AcceptAction()
        {
            await base.AcceptAction();
            if (!IsAcceptActionSuccess) return;

            var result = await ((ModelCommandsFactory)MuitineApplication.Environment.EmvModule.Factory).RunEmvSystemCommunicatorTask(EmvSystemCommunicatorCaller.Emv,
                TraderApplicationMode.MessageSending, document, document.MessagesType, logInfoControl: true);
            IsAcceptActionSuccess = !result.IsError;
        }
    }
}
