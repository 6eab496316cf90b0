/*
 * Dialog for entering gun data. It puts the record into edit mode, wraps it in a
 * GunUiModelController laid out by GunUiModelDescriptor, and shows it at a fixed size that the
 * Escape key closes.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bd.Gun
{
    /// <seealso cref="Fendezo.Muitine.Core.Controls.Forms.MuitineEditForm" />
    public class GunUiModelForm : MuitineEditForm
    {
        /// <summary>
        /// The base class receives a lambda and calls it with the controller to build the layout
        /// descriptor.
        /// </summary>
        public GunUiModelForm()
            : base(controller => new GunUiModelDescriptor(controller as GunUiModelController))
        {
            this.Text = Lang.GetString("FillGunData");
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            var good = dataSource as Customs.BD.Goods.Gun;
            // Starts the edit that GunUiModelController.Save ends with CommitEdit.
            good.BeginEdit();

            var result = new GunUiModelController(factory, good);
            result.IsEditMode = true;
            return result;
        }

        public override IUiControl GetControl()
        {
            var result = base.GetControl();
            // Equal minimum and maximum sizes stop the form from being resized away from 465 by
            // 530.
            result.Size = new Size(465, 530);
            result.MinimumSize = new Size(465, 530);
            result.MaximumSize = new Size(465, 530);
            return result;
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            CloseOnEscape = true;
        }
    }
}
