/*
 * Opens the tax editor for a temporary list item in edit mode, bound to one good and tax type.
 * GetDataDescriptor reads base.Controller, so the controller must already have been created by
 * GetController.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.Bd.Taxes
{
    public class TemporaryItemTaxesUiModelForm : UiModelSimpleEditForm
    {
        private BDGood good;

        private string taxType = "";

        public TemporaryItemTaxesUiModelForm(BDGood good, string taxType)
        {
            this.good = good;
            this.taxType = taxType;
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            // A data source that is not a BDTemporaryListItem reaches the controller as null.
            TemporaryItemTaxesUiModelController controller = new TemporaryItemTaxesUiModelController(factory, dataSource as BDTemporaryListItem, good, taxType);
            controller.IsEditMode = true;
            return controller;
        }

        protected override IUiModelDescriptor GetDataDescriptor()
        {
            // If base.Controller is another type, the cast yields null.
            TemporaryItemTaxesUiModelDescriptor descriptor = new TemporaryItemTaxesUiModelDescriptor(base.Controller as TemporaryItemTaxesUiModelController);
            descriptor.Initialize(base.Factory);
            return descriptor;
        }
    }
}
