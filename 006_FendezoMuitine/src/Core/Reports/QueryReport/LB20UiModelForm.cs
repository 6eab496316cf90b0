using Fendezo.Klevas;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Core.Reports.QueryReport
{
    /// <summary>
    /// The balancing message (IELB20LT) made from a release of goods from the warehouse.
    /// </summary>
    public class LB20UiModelForm : NewMdasMessageUiModelForm
    {
        public LB20UiModelForm(NewMdas document) : base(document, controller => new LB20UiModelDescriptor(controller))
        {
        }

        protected override string GetCaption()
        {
            return Lang.GetString("BalansavimoPranesimasPagalVaztarasti");
        }
    }
}
