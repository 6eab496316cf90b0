/*
 * Lays out the trader edit form: a Code caption, the code as a read-only view for stored rows or
 * an uppercase entry for new ones, then a Name box and a line break.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Dtar
{
    public class TraderEditUiModelDescriptor : ClassificationUiModelDescriptor
    {
        public TraderEditUiModelDescriptor(IUiModelController controller) : base(controller as ClassificationUiModelController)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(controller.GetControlCaption("Code", true), 1, false);
            // DataSource is cast directly to OrmEntityRowCore, so it must be an ORM row; IsNew
            // decides whether the code can still be typed.
            if (!((OrmEntityRowCore)controller.DataSource).IsNew)
                Add(controller.GetViewTextBox("Code", 140, true), false);
            else
                Add(controller.GetUpperCaseTextBox("Code", 140), false);

            Add(controller.GetTextBox("Name", 450, true, true), false)
            .Add(new UiModelNextLine(), false);
        }
    }
}
