/*
 * Single-row edit dialog for a goods list item, opened by BdBisListUiModelDescriptor.
 * GetController supplies an edit-mode BdBisListUiModelController. OnAfterFormLoad then uses that
 * controller for the caption and for keeping the controls refreshed.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    public class BdBisItemUiModelForm : MuitineEditForm
    {

        public BdBisItemUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptor) : base(descriptor)
        {
            UiFormStyle = UiFormStyle.Dialog;
              
        }

        /// <summary>
        /// A dataSource that is not a BDGoodListItem reaches the controller as null, because the
        /// 'as' cast yields null.
        /// </summary>
        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            return new BdBisListUiModelController<Goods.BDGoodListItem>(factory, dataSource as Goods.BDGoodListItem) { IsEditMode = true };
            
        }

        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);
     
        }

        /// <summary>
        /// Runs after the base load so that Controller and UiForm are in place. The controller is
        /// then re-read as the concrete type. After that, every DocumentStateChanged event calls
        /// ControlsDispatcher.Update(false), and one Update(true) runs straight away.
        /// </summary>
        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
            var controller = Controller as BdBisListUiModelController<Goods.BDGoodListItem>;
            UiForm.Text = controller.GetFormCaption();
            controller.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);
            ControlsDispatcher.Update(true);

        }
    }
}
