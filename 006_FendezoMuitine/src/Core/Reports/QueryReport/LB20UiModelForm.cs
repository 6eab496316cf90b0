using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Core.Reports.QueryReport
{
    /// <summary>
    /// The balancing message (IELB20LT) made from a release of goods from the warehouse.
    /// </summary>
    public class LB20UiModelForm : MuitineEditForm
    {
        private readonly NewMdas document;

        public LB20UiModelForm(NewMdas document) : base(controller => new LB20UiModelDescriptor(controller as NewMdasMessagesUiModelController))
        {
            this.document = document;
        }

        public override void Initialize(Factory factory)
        {
            Initialize(factory, document);
        }

        protected override string GetCaption()
        {
            return Lang.GetString("BalansavimoPranesimasPagalVaztarasti");
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            return new NewMdasMessagesUiModelController(factory, dataSource) { IsEditMode = true };
        }
    }
}
