/*
 * Edit form for one BDTemporaryListItem. It uses a supplied descriptor factory and creates an
 * edit-mode BdTemporaryListUiModelController. After loading, it sets the caption, refreshes the
 * controls with Update(true), and then calls Update(false) on each DocumentStateChanged.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using System;

namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    public class BdTemporaryItemUiModelForm : MuitineEditForm
    {
        public BdTemporaryItemUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptor):
            base(descriptor) => UiFormStyle = UiFormStyle.Simple;

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource) =>
            new BdTemporaryListUiModelController(factory, dataSource as BDTemporaryListItem) { IsEditMode = true };

        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
            BdTemporaryListUiModelController controller = Controller as BdTemporaryListUiModelController;
            // GetFormCaption returns an empty string, so the window title is cleared.
            UiForm.Text = controller.GetFormCaption();
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);

            ControlsDispatcher.Update(true);
        }
    }
}
