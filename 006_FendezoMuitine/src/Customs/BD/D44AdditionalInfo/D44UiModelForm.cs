/*
 * Shows a good's box 44 additional data as a property-style form. The base builds a
 * D44UiModelDescriptor from the controller that GetController makes for the good, and after load
 * the form redraws its controls when that controller reports a change of the document's state.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.Bd.D44AdditionalInfo
{
    /// <summary>
    /// Property-style edit form for a good's additional data of box 44.
    /// </summary>
    public class D44UiModelForm : MuitineEditForm
    {
        public D44UiModelForm() : base(controller => new D44UiModelDescriptor(controller as D44UiModelController))
        {
            UiFormStyle = UiFormStyle.Property;
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            var good = dataSource as BDGood;
            // Editing is allowed only when the declaration can be saved.
            return new D44UiModelController(factory, good) { IsEditMode = good?.Bd?.CanSave == true };
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();

            var controller = Controller as D44UiModelController;
            // Each later state change redraws with Update(false); the load itself draws the
            // controls once with Update(true).
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);
            ControlsDispatcher.Update(true);
        }
    }
}
