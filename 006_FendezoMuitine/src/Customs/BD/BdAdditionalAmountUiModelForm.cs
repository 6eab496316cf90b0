/*
 * Edit form for the additional amount. The base form gets a callback that builds the descriptor
 * from the controller, and GetController creates the controller over the edited row. After the
 * form loads, the controller supplies the window title, and each later document state change
 * refreshes the controls.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Bd
{
    public class BdAdditionalAmountUiModelForm : MuitineEditForm
    {
        public BdAdditionalAmountUiModelForm()
          : base((controller) => new BdAdditionalAmountUiModelDescriptor(controller as BdAdditionalAmountUiModelController))
        {
                UiFormStyle = UiFormStyle.SimpleWithoutScrollBars;
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            return new BdAdditionalAmountUiModelController(factory, dataSource as IAmountFormItem)
            {
                    IsEditMode = true
            };
        }

        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);
        }

        /// <inheritdoc />
        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
            // This is the controller that GetController created for this form.
            BdAdditionalAmountUiModelController controller = Controller as BdAdditionalAmountUiModelController;
            UiForm.Text = controller.GetFormCaption();

            // Later state changes refresh with false, while the first refresh below, right after
            // loading, passes true.
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);
            ControlsDispatcher.Update(true);
        }
    }
}
