using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Parameters
{
    /// <summary>
    /// Controller of a shown parameters page: the page's inputs are bound to the parameters
    /// themselves, so its row is an empty one; saving writes the inputs back through the page.
    /// </summary>
    public class ParametersPageUiModelController : UiModelController<SimpleDataRow>
    {
        public ParametersPageUiModelController()
        {
        }

        public ParametersPageUiModelController(ParametersPageDataCore page) : base(page.Factory, null)
        {
            Page = page;
            IsEditMode = true;
        }

        public ParametersPageDataCore Page { get; private set; }

        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            Page?.Refresh();
        }

        protected override void AfterSave()
        {
            base.AfterSave();
            Page?.Save();
        }
    }
}
