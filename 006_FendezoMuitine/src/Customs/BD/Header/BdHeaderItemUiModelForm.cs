/*
 * Fixed dialog that edits a BDHeaderListItem through a descriptor factory supplied by the caller.
 * After loading, it takes its caption from the controller and refreshes the controls dispatcher
 * whenever the document state changes.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using System;

namespace Fendezo.Muitine.Customs.Bd.Header
{
    public class BdHeaderItemUiModelForm : MuitineEditForm
    {
        public BdHeaderItemUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptor) : base(descriptor)
        {
            UiFormStyle = UiFormStyle.FixedDialog;
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            // The row is cast with as, so a row that is not a BDHeaderListItem gives the
            // controller a null data source.
            return new BdHeaderListUiModelController(factory, dataSource as BDHeaderListItem)
            {
                IsEditMode = true,
                IsDatabaseRowEditMode = false,
            };
        }
        
        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
            BdHeaderListUiModelController ctrl = (BdHeaderListUiModelController)base.Controller;
            base.UiForm.Text = ctrl.GetFormCaption();

            // The handler is attached before the forced Update(true). The explicit call covers the
            // initial state, and the handler covers every later state change.
            ctrl.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update();
            ControlsDispatcher.Update(true);
        }
    }
}
