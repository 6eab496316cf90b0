/*
 * Gives the edit dialog of an IE07 row a controller set to edit mode and a preview descriptor
 * built on that controller.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Messages;

namespace Fendezo.Muitine.TraderRegister.IE07
{
    /// <summary>
    /// Edit dialog of an arrival's details (IE07).
    /// </summary>
    public class IE07EditUiModelForm : MuitineEditForm
    {
        private readonly bool isNew;

        public IE07EditUiModelForm(bool isNew) : base(null)
        {
            this.isNew = isNew;
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            return new IE07UiModelController(factory, (IOrmDataRow)dataSource) { IsEditMode = true };
        }

        protected override IUiModelDescriptor GetDataDescriptor()
        {
            // The cast holds because GetController returns an IE07UiModelController. Controller
            // has to be set before this runs, and the descriptor needs Initialize with the Factory
            // before it is returned.
            var descriptor = new IE07PreviewUiModelDescriptor((IE07UiModelController)Controller);
            descriptor.Initialize(Factory);
            return descriptor;
        }
    }
}
