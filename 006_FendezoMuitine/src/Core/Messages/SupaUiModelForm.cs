using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// The answer to a supplementary request (SUP) of MDAS, filled from the request.
    /// </summary>
    public class SupaUiModelForm : MuitineEditForm
    {
        private readonly NewMdas document;

        public SupaUiModelForm(NewMdas document) : base(controller => new SupaUiModelDescriptor(controller as NewMdasMessagesUiModelController))
        {
            this.document = document;
        }

        public override void Initialize(Factory factory)
        {
            Initialize(factory, document);
        }

        protected override string GetCaption()
        {
            return Lang.GetString("SupaMessage");
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            return new NewMdasMessagesUiModelController(factory, dataSource) { IsEditMode = true };
        }
    }
}
