/*
 * Edit form for a BD set type. It creates a BdTypeUiModelController in edit mode over the given
 * BDHeader, and the base form turns that controller into a BdTypeUiModelDescriptor. After load it
 * refreshes the controls once, then again on every DocumentStateChanged event from the controller.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.BD.Summary;
using System.Windows.Forms;

namespace Fendezo.Muitine.Customs.Bd
{
    public class BdTypeEditUiModelForm : MuitineEditForm
    {
        public BdTypeEditUiModelForm() : base(controller => new BdTypeUiModelDescriptor(controller as BdTypeUiModelController))
        {
            UiFormStyle = UiFormStyle.MDI;
            Text = Klevas.Lang.GetString("BdRinkinioTipas");
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            // dataSource is cast with as, so a source that is not a BDHeader reaches the
            // controller as null.
            return new BdTypeUiModelController(factory, dataSource as BDHeader)
            {
                IsEditMode = true
            };
        }

        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();

            var c = Controller as BdTypeUiModelController;

            // Later state changes refresh with Update(false), while the single pass right after
            // loading uses Update(true).
            c.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);

            ControlsDispatcher.Update(true);

        } 

        public override IUiControl GetControl()
        {
            IUiControl c = base.GetControl();
            // The save button is relabelled only after base.GetControl has built the control.
            SaveButton.Text = Klevas.Lang.GetString("Testi") ;

            return c;
        }

        protected override int AcceptChangesWarnBox()
        {
            return 2;
        }
    }
}
